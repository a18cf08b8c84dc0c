/*
 * A plain mixtape item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Mixtape : Item {
	public Mixtape() {
		name = "Mixtape";
		description = "Some cool tunes.";
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
