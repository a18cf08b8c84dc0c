/*
 * A usable medicine item. Use consumes it, adds 100 to the persistent medication level, and plays
 * the take-meds sound only if the level before was below 45.
 */
using UnityEngine;

public class Medicine : Item {

	public Medicine() {
		name = "Medicine";		//*PRESERVE NAMES
		description = "I need these to stay alive.";
		isUseable = true;
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();

		int prev = PersistantStatsManager.instance.theStats.medicationLevel;
		PersistantStatsManager.instance.AddMedication(100);

		if(prev < 45)
		{
			FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/TakeMeds", Vector3.zero);
		}
	}
}
