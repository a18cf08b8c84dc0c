/*
 * A throwable poop item whose Use and Throw only defer to the base classes.
 */
using UnityEngine;

public class Poop : ThrowableItem {
	
	public Poop() {
		name = "Poop";
		description = "I can't believe I'm carrying this.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
	
	public override void Throw() {
		base.Throw ();
	}
}
