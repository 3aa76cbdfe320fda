// Stand-in for NGUI 2's inventory example: InvBaseItem (an item's definition), InvGameItem (one
// item made from it), InvDatabase (the definitions, found by ID), InvEquipment (the items worn,
// one per slot) and UIItemSlot (a slot on screen: a tap picks its item up or puts the carried one
// in). The items are really held and swapped.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Shoulders, Bracers, Boots, Trinket, _LastDoNotUse }

	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public string iconName;
}

[Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary, _LastDoNotUse }

	public int baseItemID;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	InvBaseItem mBaseItem;

	public InvGameItem(int id, InvBaseItem bi) { baseItemID = id; mBaseItem = bi; }

	public InvBaseItem baseItem { get { if (mBaseItem == null) mBaseItem = InvDatabase.FindByID(baseItemID); return mBaseItem; } }

	public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

/// <summary>A list of item definitions. An item's full ID is (databaseID &lt;&lt; 16) | id16.</summary>
public class InvDatabase : MonoBehaviour
{
	static readonly List<InvDatabase> mActive = new List<InvDatabase>();

	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases on active objects.</summary>
	public static InvDatabase[] list { get { mActive.RemoveAll(d => d == null); return mActive.ToArray(); } }

	void OnEnable() { if (!mActive.Contains(this)) mActive.Add(this); }
	void OnDisable() { mActive.Remove(this); }

	public static InvBaseItem FindByID(int id32)
	{
		int dbID = id32 >> 16, id16 = id32 & 0xFFFF;
		foreach (InvDatabase db in list)
			if (db.databaseID == dbID)
				foreach (InvBaseItem item in db.items)
					if (item != null && item.id16 == id16) return item;
		return null;
	}
}

/// <summary>The items worn, one per slot.</summary>
public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[(int)InvBaseItem.Slot._LastDoNotUse];

	/// <summary>Puts the item in the slot and returns what was there. An item made for another
	/// slot, or a slot of None, is refused: the item itself comes back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvBaseItem bi = item != null ? item.baseItem : null;
		if (slot <= InvBaseItem.Slot.None || slot >= InvBaseItem.Slot._LastDoNotUse || (bi != null && bi.slot != slot))
		{
			if (item != null) Debug.LogWarning("Can't put " + item.name + " in slot " + slot);
			return item;
		}
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		return prev;
	}

	/// <summary>Wears the item in its own slot and returns the one it replaced.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return slot > InvBaseItem.Slot.None && slot < InvBaseItem.Slot._LastDoNotUse ? mItems[(int)slot] : null;
	}
}

/// <summary>A slot on screen showing an item (icon and name). A tap on a filled slot picks its
/// item up; a tap or a drop while carrying one puts it in, picking up what was there. The carried
/// item is shared by all slots.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	public UILabel label;

	static InvGameItem mDraggedItem;
	InvGameItem mShown;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick()
	{
		if (mDraggedItem != null) OnDrop(null);
		else if (observedItem != null) mDraggedItem = Replace(null);
	}

	void OnDrag(Vector2 delta)
	{
		if (mDraggedItem == null && observedItem != null) mDraggedItem = Replace(null);
	}

	void OnDrop(GameObject go)
	{
		InvGameItem item = Replace(mDraggedItem);
		if (item != mDraggedItem) mDraggedItem = item;
	}

	void Update()
	{
		InvGameItem item = observedItem;
		if (item == mShown) return;
		mShown = item;
		if (icon != null) { icon.spriteName = item != null ? item.baseItem.iconName : null; icon.enabled = item != null; }
		if (label != null) label.text = item != null ? item.name : "";
	}
}
