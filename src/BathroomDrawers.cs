using UnityEngine;

public class BathroomDrawers : Furniture {

	#region InteractWith
	//Adds the tissues; I could neaten this up with the static item prefab stuff 
	public override void InteractWith () {
	
		base.InteractWith ();

		InventoryManager.instance.AddItem (new Tissue (), 1);
	}

	#endregion 

}
