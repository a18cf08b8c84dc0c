/*
 * A plain item shown as "College Letter" whose sprite key has no space and whose Use defers to
 * Item.
 */
using UnityEngine;

public class CollegeLetter : Item {
	public CollegeLetter() {
		name = "College Letter";
		description = "I've been accepted!";
		
		SetSprite("CollegeLetter");
	}
	
	public override void Use() {
		base.Use ();
	}
}
