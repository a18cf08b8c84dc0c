/*
 * A plain, non-throwable bag item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Bag : Item {

	public Bag() {
		name = "Bag";
		description = "A bag to carry things.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
