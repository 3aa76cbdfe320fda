using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script added to the Equip button that randomizes and equips an item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// Equipment that should receive random items.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Public OnClick event should equip a random item on the object that has InvEquipment script assigned.
	/// </summary>

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used. An empty item list does nothing.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int highestQuality = 12;
		// The upper bound is excluded, so the index is always valid. The index is also used as the
		// item ID.
		int itemID = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[itemID];
		InvGameItem item = new InvGameItem(itemID, baseItem);
		// Quality is 0 to 11, as in EquipItems.
		item.quality = (InvGameItem.Quality)Random.Range(0, highestQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
