/*
 * Sink that, on each use, opens the sibling mirror, plays an open sound and hands out medicine
 * from a stored stock; one second after the last use the mirror closes with a close sound. The
 * remaining stock is saved and restored through the nested load package.
 */
using UnityEngine;

public class BathroomSink : Furniture {
	
	bool soundStop;

	public Transform soundSoundSource;


	MultiStateFurniture mirror;

	int itemCount = 2; 

	public override void Init (Room theParent) {
	
		base.Init (theParent);

		mirror = base.transform.parent.Find ("BathroomMirror").GetComponent <BathroomMirror>();

		mirror.GoToState (0);
	}

	#region Interactions

	public override void InteractWith () {
	
		base.InteractWith ();

		if (!soundStop) {

			FMODUnity.RuntimeManager.PlayOneShot ("event:/PlayerHouse/DrawOpen", soundSoundSource.position);
			soundStop = true;
		}

		// Cancelling before invoking again means repeated uses keep pushing the close back, so the
		// mirror shuts one second after the last use.
		CancelInvoke ("ReturnToClosed");

		Invoke ("ReturnToClosed", 1.0f);

		mirror.GoToState (1);

		// Stock starts at 2, so the first two uses give 3 Medicine each, and the use that empties
		// it goes straight on into the check below.
		if (itemCount > 0) {
		
			Medicine myMeds = new Medicine ();
			InventoryManager.instance.AddItem (myMeds, 3);

			itemCount--;
		} else {
			itemCount = 0;
		}

		if (itemCount <= 0) {

			if (InventoryManager.instance.CheckIfHoldingItem ("Medicine")) {

				DialogManager.instance.DisplayDialog ("conserveMeds", new Actor[] { Player.instance });
			} else {
			
				Medicine myMeds = new Medicine ();
				InventoryManager.instance.AddItem (myMeds, 3);

				DialogManager.instance.DisplayDialog ("luckyILeftSomeForLater", new Actor[] { Player.instance });
			}
		}
	}

	void ReturnToClosed() {
	
		mirror.GoToState (0);

		FMODUnity.RuntimeManager.PlayOneShot ("event:/PlayerHouse/DrawClose", soundSoundSource.position);

		soundStop = false;
	}

	public override FurnitureLoadPackage GetLoadPackage ()
	{
		return new BathroomSinkLoadPackage (itemCount);
	}

	public override void LoadPackageData (FurnitureLoadPackage package) {
	
		base.LoadPackageData (package);

		itemCount = (package as BathroomSinkLoadPackage).itemCount;
	}

	[System.Serializable]
	public class BathroomSinkLoadPackage : FurnitureLoadPackage {
	
		public int itemCount;

		public BathroomSinkLoadPackage(int itemCountState) {
		
			itemCount = itemCountState;
		}
	}

	#endregion 
}
