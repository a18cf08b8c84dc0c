/*
 * A plain savings item whose Use only defers to Item.Use.
 */
using UnityEngine;

public class Savings : Item {

	public Savings() {
		name = "Savings";
		description = "It was worth working every summer for this.";
		
		SetSprite(name);
	}
	
	public override void Use() {
		base.Use ();
	}
}
