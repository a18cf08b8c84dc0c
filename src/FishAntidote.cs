/*
 * A throwable item named FishAntidote whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class FishAntidote : ThrowableItem {

	public FishAntidote() {
		name = "FishAntidote";
		description = "This fish looks tasty!";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
