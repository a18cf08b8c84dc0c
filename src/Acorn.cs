/*
 * A throwable acorn item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class Acorn : ThrowableItem {

	public Acorn() {
		name = "Acorn";
		description = "A small acorn.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Throw() {
		base.Throw ();
	}
}
