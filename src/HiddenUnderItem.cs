/*
 * An item hidden under scenery that can be picked up once SetColliderEnabled allows it. Its sprite
 * is sorted just above the sprite named by SitOnTopOfName. InteractWith turns the GameObject's
 * name into an inventory item and removes this NPC from its room. Both flags are saved through
 * HiddenUnderItemLoadPackage.
 */
using UnityEngine;

public class HiddenUnderItem : NPC 
{
    [System.Serializable]
    public class HiddenUnderItemLoadPackage : NPCLoadPackage
    {
        public bool pickedUp;
        public bool canPickUp;

        public HiddenUnderItemLoadPackage(bool hasBeenPickedUp, bool canWePickItUp)
        {
            pickedUp = hasBeenPickedUp;
            canPickUp = canWePickItUp;
        }
    }

    protected bool pickedUp = false;
    protected SpriteRenderer SitOnTopOf;
	protected bool canBePickedUp = false;

    public string SitOnTopOfName;

    /// <summary>
    /// Looks up the base sprite by name each time the object is enabled; if none is found, the old
    /// reference stays.
    /// </summary>
    protected virtual void OnEnable()
    {
        GameObject tempSitOnTop = GameObject.Find(SitOnTopOfName);
        if (tempSitOnTop != null)
        {
            SitOnTopOf = tempSitOnTop.GetComponent<SpriteRenderer>();
        }
    }

    public override void SetSpriteDepth(int spriteDepth)
    {
        if(SitOnTopOf != null)
        {
            base.SetSpriteDepth(SitOnTopOf.sortingOrder + 1);
        }
        else
        {
            base.SetSpriteDepth(spriteDepth);
        }
    }

    public override void InteractWith()
    {
        if (!canBePickedUp || pickedUp)
        {
            return;
        }

        try
        {
            // The GameObject name must match an Item class name; any failure here is logged.
            Item newItem = (Item)System.Activator.CreateInstance(System.Type.GetType(gameObject.name));

            // Only a successful add hides the object, removes it from the room and marks it picked
            // up; a refused add leaves it in place.
            if (InventoryManager.instance.AddItem(newItem, 1, true))
            {
                base.InteractWith();
                gameObject.SetActive(false);
                NPCManager.instance.RemoveNPCFromRoom(this, currentRoom.GetRoomName());
                pickedUp = true;
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void SetColliderEnabled(bool newState)
    {
        // Once the item is picked up, the flag and collider no longer change.
        if (pickedUp) return;
        canBePickedUp = newState;
        theCollider.enabled = newState;
    }

    public override NPCLoadPackage GetLoadPackage()
    {
        return new HiddenUnderItemLoadPackage(pickedUp, canBePickedUp);
    }

    public override void LoadPackageData(NPCLoadPackage package)
    {
        base.LoadPackageData(package);
        pickedUp = ((HiddenUnderItemLoadPackage)package).pickedUp;
        canBePickedUp = ((HiddenUnderItemLoadPackage)package).canPickUp;
        if (pickedUp)
        {
            gameObject.SetActive(false);
        }
        else if (canBePickedUp)
        {
            theCollider.enabled = true;
        }
    }
}
