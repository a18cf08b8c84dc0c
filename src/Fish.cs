/*
 * A throwable fish item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Fish : ThrowableItem {
	
	public Fish() {
		name = "Fish";
		description = "Smells kinda fishy.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
