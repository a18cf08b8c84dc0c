/*
 * A plain tissue item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Tissue : Item {

	public Tissue() {
		name = "Tissue";
		description = "Useful for catching things.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
