/*
 * A throwable poisoned-acorn item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class AcornPoison : ThrowableItem {

	public AcornPoison() {
		name = "AcornPoison";
		description = "This acorn is poisonous.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
	
	public override void Throw() {
		base.Throw ();
	}
}
