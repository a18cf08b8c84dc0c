/*
 * A throwable item named AppleAntidote whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class AppleAntidote : ThrowableItem {

	public AppleAntidote() {
		name = "AppleAntidote";
		description = "This apple is glowing with goodness.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
