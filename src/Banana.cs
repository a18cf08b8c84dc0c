/*
 * A throwable, usable banana whose Use first runs Item.Use and then changes the player's strength
 * level and calls the player's DecreaseStrength.
 */
using UnityEngine;

public class Banana : ThrowableItem {

	public Banana() {
		name = "Banana";
		description = "This banana is a banana.";
		SetSprite("Banana");
		
		isThrowable = true;
		isUseable = true;
		isEquipable = false;
	}
	
	
	public override void Use() {
		base.Use ();

		Player.instance.ChangeStrengthLevel(150);
		Player.instance.DecreaseStrength(2f, 1);
	}
	
	public override void Throw() {
		base.Throw ();
	}
}
