/*
 * Abstract base for items equipped to a HEAD, BODY or FEET slot: it marks them equipable, plays
 * FMOD sounds on equip and unequip, and reports currentType.
 */
using UnityEngine;

public abstract class EquipableItem : Item {

	protected EquipableItem.TypeOfEquipment currentType;

	public enum TypeOfEquipment {
		HEAD,
		BODY,
		FEET
	}

	protected EquipableItem() {
		isEquipable = true;
	}
	
	public virtual void Equip(){
		// The equip sound is silenced while JustLoaded is set.
		if(!WorldManager.instance.JustLoaded){
			FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/Equipt", Vector3.zero);
		}
	}

	public virtual void Unequip() {
		FMODUnity.RuntimeManager.PlayOneShot("event:/Inventory/UnEquipt", Vector3.zero);
	}

	public virtual EquipableItem.TypeOfEquipment GetEquipType() {
		return currentType;
	}
}
