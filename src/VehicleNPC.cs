using UnityEngine;

/// <summary>
/// A rideable (pogo stick, skateboard) lying in the world. Interacting with it swaps it for its
/// Vehicle, which the player then rides; getting off swaps them back where the vehicle stands.
/// </summary>
public class VehicleNPC : NPC
{
	public Vehicle vehicle;

	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		base.Init(startingRoom, dynamicCreation);

		// A vehicle kept as a child is moved beside this NPC, since this NPC is switched off while
		// it is ridden.
		if (vehicle == null)
		{
			vehicle = GetComponentInChildren<Vehicle>(true);
		}
		if (vehicle != null && vehicle.transform.parent == theTransform)
		{
			vehicle.transform.parent = theTransform.parent;
			vehicle.gameObject.SetActive(false);
		}
	}

	public override void InteractWith()
	{
		base.InteractWith();

		if (vehicle == null || Player.instance.activeVehicle != null)
		{
			return;
		}

		vehicle.gameObject.SetActive(true);
		vehicle.transform.position = theTransform.position;
		vehicle.Init(this);
		Player.instance.GetOnVehicle(vehicle);
		gameObject.SetActive(false);
	}
}
