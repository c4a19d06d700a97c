/// <summary>
/// A garment: its slot (the PlayerPrefs key it is saved under, "Camisa" or "Pantalon") and its
/// slug (the prefab "Gear/" + Slug).
/// </summary>
[System.Serializable]
public class Item
{
    public string ItemType;
    public string Slug;
}
