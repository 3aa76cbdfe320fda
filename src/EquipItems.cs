using UnityEngine;

/// <summary>
/// Not a very elegant script but its purpose is only to equip some items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// List of items to equip. Note that it's a fixed array and has nothing to do with the backpack contents.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Script's purpose is to instantiate these and then delete itself.
	/// </summary>

	void Start()
	{
		// A null or empty list equips nothing, but the script still destroys itself below.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			// Adds InvEquipment when missing, so the items always have somewhere to go.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Integer Random.Range excludes the upper bound, so quality is 0 to 11.
			int highestQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int val = itemIDs[i];
				// Unknown IDs are logged and skipped, and the rest are still equipped.
				InvBaseItem def = InvDatabase.FindByID(val);

				if (def != null)
				{
					InvGameItem item = new InvGameItem(val, def);
					item.quality = (InvGameItem.Quality)Random.Range(0, highestQuality);
					item.itemLevel = NGUITools.RandomRange(def.minItemLevel, def.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + val);
			}
		}
		// Removes only this component, so the equipping runs once.
		Destroy(this);
	}
}
