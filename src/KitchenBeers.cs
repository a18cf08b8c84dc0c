/*
 * Plays a bounce sound at its own position when hit with a relative speed above 2, and otherwise
 * acts as its ItemNPC base.
 */
using UnityEngine;
using FMODUnity;

public class KitchenBeers : ItemNPC
{
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.relativeVelocity.magnitude > 2.0f)
			RuntimeManager.PlayOneShot("event:/PlayerHouse/BeerBounce", transform.position);//play a bounce sound
	}
	public virtual void InteractWith()
	{
		base.InteractWith();
	}
}
