/*
 * Feet equipment that adds 0.25 to player speed and sets speed level LV1 on equip, then subtracts
 * the same 0.25 and sets LV0 on unequip.
 */
using UnityEngine;

public class Trainers : EquipableItem {
	
	private float speedIncrease = 0.25f;

	public Trainers() {
		name = "Trainers";
		description = "The ad says these make you run faster.";
		
		SetSprite(name);
		currentType = TypeOfEquipment.FEET;
	}
	
	public override void Use() {
		base.Use ();
	}
	
	public override void Equip() {
		base.Equip ();
		Player.instance.ChangeSpeed (speedIncrease);
		Player.instance.ChangeSpeedLevel("LV1");
	}

	public override void Unequip() {
		base.Unequip ();
		Player.instance.ChangeSpeed (-speedIncrease);
		Player.instance.ChangeSpeedLevel("LV0");
	}
}
