/*
 * A throwable beer item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class Beer : ThrowableItem {

	public Beer() {
		name = "Beer";
		description = "Dad's favorite potent beverage.";
		SetSprite("Beer");
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
