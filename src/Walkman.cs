/*
 * A plain walkman item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Walkman : Item {

	public Walkman() {
		name = "Walkman";
		description = "Needs batteries to play.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
