using System.Collections;
using UnityEngine;

/// <summary>
/// Advances the normalised time of day, 0 to 1, in fixed ticks.
/// </summary>
public class DayNightManager : MonoBehaviour
{
	public static DayNightManager instance;
	
	//amount of seconds that the day and night cycles should take
	public float SecondsInADay = 60.0f;
	
	//determines if the time of day should progress
	public bool isTimeProgressing = true;
	
	//percentage of the day 0 - 1
	public float timeOfDayPercent = 0.6f;
	
	private float timePerTick = 0.05f;
	
	private IEnumerator DayCycleCoroutine;
	
	// Methods
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		DayCycleCoroutine = PerTick();
		StartCoroutine( DayCycleCoroutine );
	}
	
	
	private IEnumerator PerTick()
	{
		// The loop ends once isTimeProgressing is false when it is checked.
		while( isTimeProgressing ) 
		{
			IncreaseTime();
			yield return new WaitForSeconds(timePerTick);
		}
	}
	
	private void IncreaseTime()
	{
		// Each tick adds timePerTick / SecondsInADay. With 0.05 and 60, that is about 0.00083, so
		// 1200 ticks make one day.
		timeOfDayPercent += ( 1.0f / ( SecondsInADay / timePerTick ) );
		
		if ( timeOfDayPercent > 1.0f ) 
		{
			// Wraps to exactly 0, dropping any overshoot past 1.
			timeOfDayPercent = 0;
		}
	}
	
	public float GetTimeOfDay()
	{
		return timeOfDayPercent;
	}
	
	public void SetTimeOfDay( float newPercent )
	{
		timeOfDayPercent = newPercent;
	}
	
	public void SetIsTimeProgressing ( bool newValue ) 
	{
		isTimeProgressing = newValue;
		
		if( newValue )
		{
			// A fresh cycle replaces the running or ended one, so one coroutine drives the time.
			StopCoroutine( DayCycleCoroutine );
			DayCycleCoroutine = PerTick();
			StartCoroutine( DayCycleCoroutine );
		}
		else
		{
			StopCoroutine ( DayCycleCoroutine );
		}
	}
}
