/*
 * An acorn item that plays a bounce sound when it hits something at a relative speed above 2,
 * otherwise acting as an ItemNPC.
 */
using UnityEngine;

public class GardenAcrons : ItemNPC 
{
    public override void UpdateNPC()
	{
		base.UpdateNPC();
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > 2f)
        {
            FMODUnity.RuntimeManager.PlayOneShot("event:/PlayerHouse/AcornBounce", transform.position);
        }
    }
	
	public virtual void InteractWith()
	{
		base.InteractWith();
	}
}
