/*
 * A plain red flower item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class RedFlower : Item {
	
	public RedFlower() {
		name = "RedFlower";
		description = "Smells nice.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
