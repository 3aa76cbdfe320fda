using UnityEngine;

/// <summary>
/// Slot that can receive and give items
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Equipment responsible for the item slot.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Slot where the item resides.
	/// </summary>

	public InvBaseItem.Slot slot;

	// Get the item from the slot.
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Retrieve the item from this item slot, optionally replacing it with the item provided.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, observedItem is null and the offered item is handed back unchanged,
		// so it is not lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
