/*
 * Head equipment whose Use, Equip and Unequip only defer to the base classes, adding no player
 * effect.
 */
using UnityEngine;

public class Umbrella : EquipableItem {
	
	public Umbrella() {
		name = "Umbrella";
		description = "Might be good during a storm.";
		
		SetSprite(name);
		currentType = TypeOfEquipment.HEAD;
    }
    
    public override void Use()
    {
        base.Use();
    }

    public override void Equip()
    {
        base.Equip();
    }

    public override void Unequip()
    {
        base.Unequip();
    }
}
