/*
 * A plain, non-throwable item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Antidote : Item {

	public Antidote() {
		name = "Antidote";
		description = "Some illegal hooch Dad bought.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
