/*
 * Drives a UI throw meter that oscillates. Each FillUpMeter call moves the child sprite's fill by
 * the given step, rising until the fill reaches 1 and then falling until it is at or below 0.05.
 * Init must run first to find both sprites and hide them. ResetMeter empties the meter and points
 * it upward again.
 */
using UnityEngine;

public class ThrowMeterScript : MonoBehaviour {

	// Members
	public static ThrowMeterScript instance;

	UI2DSprite theSprite;
	UI2DSprite theMeterSprite;

	bool goingUp = true;
	
	// Methods
	public void Init()
	{
		instance = this;
		
		// Get the initial sprite
		theSprite = this.GetComponent<UI2DSprite>();
		theMeterSprite = this.transform.GetChild(0).GetComponent<UI2DSprite>();
		
		DisableSprites();
	}
	
	public void ActivateSprites()
	{
		theSprite.alpha = 1.0f;
		theMeterSprite.alpha = 1.0f;
	}
	
	
	public void DisableSprites()
	{
		theSprite.alpha = 0.0f;
		theMeterSprite.alpha = 0.0f;
		// Hiding empties the fill but leaves the fill direction as it was.
		theMeterSprite.fillAmount = 0.0f;
	}
	
	public void FillUpMeter(float percent)
	{
		if (goingUp) 
		{
			theMeterSprite.fillAmount += percent;
			
			// Switch the direction of the filling
			if (theMeterSprite.fillAmount >= 1.0f) 
			{
				goingUp = false;
			}
		}
		else
		{
			theMeterSprite.fillAmount -= percent;
			
			// Switch the direction of the filling
			if (theMeterSprite.fillAmount <= 0.05f) 
			{
				goingUp = true;
			}
		}
	}

	public void ResetMeter()
	{
		theMeterSprite.fillAmount = 0.0f;
		goingUp = true;
	}
	
	public float GetMeterFillAmount()
	{
		return theMeterSprite.fillAmount;
	}
}
