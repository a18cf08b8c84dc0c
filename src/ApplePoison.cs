/*
 * A throwable poisoned-apple item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class ApplePoison : ThrowableItem {

	public ApplePoison() {
		name = "ApplePoison";
		description = "This apple is poisonous.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
