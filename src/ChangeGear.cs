/*
 * Swaps items on the Equipment component on the same object, matching slots by item type. Start
 * has to initialize the equipped list before either method runs.
 */
using UnityEngine;

public class ChangeGear : MonoBehaviour {

	private Equipment equipmentScript;

	void Start () {
		equipmentScript = GetComponent<Equipment>();
		equipmentScript.InitializeEquipptedItemsList();
	}

	public void EquipItem (string itemType, string itemSlug) {
		// Only the first slot with a matching type changes, and if no slot matches, nothing
		// happens.
		for (int i = 0; i < equipmentScript.equippedItems.Count; i++) {
			if (equipmentScript.equippedItems[i].ItemType == itemType) {
				equipmentScript.equippedItems[i] = ItemDatabase.instance.FetchItemBySlug(itemSlug);
				equipmentScript.AddEquipment(equipmentScript.equippedItems[i]);
				break;
			}
		}
	}

	public void UnequipItem (string itemType, string itemSlug) {
		for (int i = 0; i < equipmentScript.equippedItems.Count; i++) {
			if (equipmentScript.equippedItems[i].ItemType == itemType) {
				equipmentScript.RemoveEquipment(equipmentScript.equippedItems[i]);
				break;
			}
		}
	}
	public string Entro(){
		return "Gear";
	}
}
