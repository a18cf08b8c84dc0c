/*
 * A plain batteries item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Batteries : Item {

	public Batteries() {
		name = "Batteries";
		description = "Just some batteries.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
