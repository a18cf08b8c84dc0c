/*
 * A plain flower item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Flower : Item {
	
	public Flower() {
		name = "Flower";
		description = "Smells nice.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
