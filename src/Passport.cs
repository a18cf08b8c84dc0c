/*
 * A plain passport item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Passport : Item {

	public Passport() {
		name = "Passport";
		description = "I need this to board my flight.";
		
		SetSprite("Passport");
	}
	
	public override void Use() {
		base.Use ();
	}
}
