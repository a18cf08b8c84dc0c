/*
 * Vehicle subclass whose update only runs the base behavior, adding nothing.
 */
using UnityEngine;

public class Skateboard : Vehicle
{
	public override void UpdateVehicle()
	{
		base.UpdateVehicle();
	}
}
