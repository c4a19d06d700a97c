using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garments listed in Resources/Items, reachable through instance once it wakes.
/// </summary>
public class ItemDatabase : MonoBehaviour
{
    public static ItemDatabase instance;
    private List<Item> database;

    [System.Serializable]
    class ItemList
    {
        public List<Item> items;
    }

    void Awake()
    {
        instance = this;
        database = JsonUtility.FromJson<ItemList>(Resources.Load<TextAsset>("Items").text).items;
    }

    public Item FetchItemBySlug(string slug)
    {
        return database.Find(item => item.Slug == slug);
    }
}
