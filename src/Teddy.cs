/*
 * A plain teddy item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Teddy : Item {
	
	public Teddy() {
		name = "Teddy";
		description = "My old teddy.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
