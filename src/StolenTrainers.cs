/*
 * Feet equipment that adds 0.5 to player speed and sets speed level LV2 on equip. Unequip removes
 * the 0.5 and sets LV0. Equipping also costs one karma and shows a text message, except while
 * WorldManager reports JustLoaded.
 */
using UnityEngine;

public class StolenTrainers : EquipableItem {

	private float speedIncrease = 0.5f;

	public StolenTrainers() {
		name = "StolenTrainers";
		description = "I probably shouldn't have taken these.";
		
		SetSprite(name);

		currentType = TypeOfEquipment.FEET;
	}
	
	public override void Use() {
		base.Use ();
	}

	public override void Equip() {
		base.Equip ();
		Player.instance.ChangeSpeed (speedIncrease);
		Player.instance.ChangeSpeedLevel("LV2");

        if (!WorldManager.instance.JustLoaded)
        {
            PersistantStatsManager.instance.AddKarma(-1);
            TextMessages.instance.TextAnimation("-1 Karma \"Stolen Goods\"");
        }
	}

	public override void Unequip() {
		base.Unequip ();
		Player.instance.ChangeSpeed (-speedIncrease);
		Player.instance.ChangeSpeedLevel("LV0");
	}
}
