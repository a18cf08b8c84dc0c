/*
 * A throwable item named FishPoison whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class FishPoison : ThrowableItem {

	public FishPoison() {
		name = "FishPoison";
		description = "This fish looks GROSS!";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
