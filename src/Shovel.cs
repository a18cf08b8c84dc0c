/*
 * A plain shovel item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Shovel : Item {

	public Shovel() {
		name = "Shovel";
		description = "I could probably use this to dig for stuff.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
