/*
 * A throwable item named AcornAntidote whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class AcornAntidote : ThrowableItem {

	public AcornAntidote() {
		name = "AcornAntidote";
		description = "I wonder if something would eat this?";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
