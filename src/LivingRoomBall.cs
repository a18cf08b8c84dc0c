using UnityEngine;
using FMODUnity;

public class LivingRoomBall : ItemNPC
{
	public override void UpdateNPC()
	{
		base.UpdateNPC();
		
		//calculate speed for animation
		float speed = theRigidBody.velocity.magnitude;
		
		// Animation speed follows ball speed, e.g. 2.5 units per second gives speed 2.5; Lerp
		// clamps to 5 above 5 units per second.
		theAnimator.speed = Mathf.Lerp(0.0f, 5.0f, speed / 5.0f);//speed needs to be changed based on max velocity
		theAnimator.SetFloat("Velocity", speed);
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		// Same 2 unit per second threshold as the other bouncing props.
		if(collision.relativeVelocity.magnitude > 2.0f)
			RuntimeManager.PlayOneShot("event:/PlayerHouse/YellowBallBounce", transform.position);//play a bounce sound
	}
	public virtual void InteractWith()
	{
		base.InteractWith();
	}
}
