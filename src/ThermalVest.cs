/*
 * Body equipment that sets the player's temperature level to 37.2 on equip and back to a fixed
 * 37.0 on unequip, rather than adding and removing an offset.
 */
using UnityEngine;

public class ThermalVest : EquipableItem {

	public ThermalVest() {
		name = "ThermalVest";
		description = "This looks nice and warm.";
		
		SetSprite(name);
		currentType = TypeOfEquipment.BODY;
	}
	
	public override void Use() {
		base.Use ();
	}
	
	public override void Equip() {
		base.Equip ();

		Player.instance.ChangeTempLevel(37.2f);
	}
	
	public override void Unequip() {
		base.Unequip ();

		Player.instance.ChangeTempLevel( 37.0f );
	}
}
