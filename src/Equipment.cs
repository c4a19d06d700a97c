using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garments the character wears, one per type, stitched onto its bones.
/// </summary>
public class Equipment : MonoBehaviour
{
    public List<Item> equippedItems;
    private Dictionary<string, GameObject> puestos = new Dictionary<string, GameObject>();

    /// <summary>
    /// Wears the garment saved under each type's key.
    /// </summary>
    public void InitializeEquipptedItemsList()
    {
        equippedItems = new List<Item>();
        foreach (var tipo in new[] { "Camisa", "Pantalon" })
        {
            var item = ItemDatabase.instance.FetchItemBySlug(PlayerPrefs.GetString(tipo));
            equippedItems.Add(item);
            AddEquipment(item);
        }
    }

    /// <summary>
    /// Takes off the garment of the same type first.
    /// </summary>
    public void AddEquipment(Item item)
    {
        RemoveEquipment(item);
        PlayerPrefs.SetString(item.ItemType, item.Slug);
        puestos[item.ItemType] = new Stitcher().Stitch((GameObject)Resources.Load("Gear/" + item.Slug), gameObject);
    }

    public void RemoveEquipment(Item item)
    {
        if (puestos.TryGetValue(item.ItemType, out var puesto))
        {
            Destroy(puesto);
            puestos.Remove(item.ItemType);
        }
    }
}
