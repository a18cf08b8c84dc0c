/*
 * A plain poison item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Poison : Item {

	public Poison() {
		name = "Poison";
		description = "Looks dangerous. Who put this here?";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
