/*
 * A throwable apple item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class Apple : ThrowableItem {

	public Apple() {
		name = "Apple";
		description = "A fresh looking apple.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
