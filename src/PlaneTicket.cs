/*
 * A plain item shown as "Plane Ticket" whose sprite key has no space.
 */
using UnityEngine;

public class PlaneTicket : Item {

	public PlaneTicket() {
		name = "Plane Ticket";
		description = "One way ticket to freedom.";
		
		SetSprite("PlaneTicket");
	}
	
	public override void Use() {
		base.Use ();
	}
}
