/*
 * Base for inventory items. Subclass constructors set the name, description and flags and load a
 * sprite by key from VisualBank, so VisualBank.instance must exist before any item is built. While
 * useUp is true (its default), Use removes the item at the inventory's selected index and rechecks
 * quest objectives.
 */
using UnityEngine;

public abstract class Item {
	protected string name;
	protected string description = " ";	// Here for items that can't have a description for now
	protected Sprite theSprite;
	protected bool isThrowable;
	protected bool isEquipable;
	protected bool isUseable;

	protected bool useUp = true;
	
	protected Item() {
		//ctor
	}

	protected void SetSprite(string nameOfItem) {
        Sprite theSprite;
        // A missing key leaves the sprite null, since TryGetValue outputs the default.
        VisualBank.instance.ItemSprites.TryGetValue(nameOfItem, out theSprite);
        this.theSprite = theSprite;
	}

	public virtual void Use() {
        if (useUp)
        {
            // Remove the item from the inventory
            InventoryManager.instance.RemoveItem(this, InventoryManager.instance.GetCurrentSelectedIndex());
            QuestManager.instance.CheckDynamicObjectives();
        }
	}
	
	public string GetName() { return name; }
	public Sprite GetSprite() { return theSprite; }
	public string GetDescription() { return description; }
	public bool GetIsThrowable() { return isThrowable; }
	public bool GetIsEquipable() { return isEquipable; }
	public bool GetIsUseable() { return isUseable; }

}
