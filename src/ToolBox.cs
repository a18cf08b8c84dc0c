/*
 * Drawer furniture that opens on each interaction, plays an open sound once until it shuts, and
 * closes itself a second after the last interaction. It also hands out up to three antidotes and
 * saves the remaining count.
 */
using UnityEngine;
using System;

public class Toolbox : MultiStateFurniture
{
    [Serializable]
    public class ToolboxLoadPackage : MultiStateFurnitureLoadPackage
    {
		//state is type int
        public int itemCount;        

        public ToolboxLoadPackage(int theState, int itemCountState) : base (theState)
        {
            itemCount = itemCountState;
        }
    }

	bool soundStop;
	/// <summary>
	/// Decremented only when the inventory accepts the antidote, so a refused add does not use one
	/// up.
	/// </summary>
	private int itemCount = 3;

	public override void Init (Room theParent)
	{
		base.Init (theParent);

		GoToState(0);
	}

	public override void InteractWith ()
	{
		base.InteractWith ();

		if(!soundStop){
			FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawOpen", transform.position);
			soundStop = true;
		}
		// Cancelling first restarts the one-second close timer, so repeated interactions keep the
		// drawer open.
		CancelInvoke("ReturnToClosed");
		Invoke("ReturnToClosed", 1f);

		GoToState(1);

		// Adds an item in inventory
		if (itemCount > 0){
			Antidote antidote = new Antidote();
			if (InventoryManager.instance.AddItem(antidote, 1, true))
				itemCount -= 1;
		}else{
			itemCount = 0;
		}

	}


	void ReturnToClosed()
	{
		GoToState(0);
		FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/DrawClose", transform.position);
		soundStop = false;
	}

	public override FurnitureLoadPackage GetLoadPackage()
		{
			return new ToolboxLoadPackage(currState, itemCount);
		}

		public override void LoadPackageData(FurnitureLoadPackage package)
		{
			base.LoadPackageData(package);

			itemCount = (package as ToolboxLoadPackage).itemCount;
		}
}
