/*
 * Using the scales plays a cinematic whose callback waits one second, then shows the weight dialog
 * with a callback that sets medicine to decrease again.
 */
using UnityEngine;
using System.Collections;

public class Scales : Furniture {

	#region Interactions

	public override void InteractWith () {
	
		base.InteractWith ();

		GamePanel.instance.PlayCinematic ("ScalesCinematic", MyWeight);
	}

	void MyWeight() {
	
		StartCoroutine (MyWeightWait ());
	}

	//Stupid hack so that you don't die
	IEnumerator MyWeightWait () {
	
		yield return new WaitForSeconds (1.0f);

		DialogManager.instance.DisplayDialog ("myWeight", new Actor[]{ Player.instance }, false, DecreaseMedsAgain);
	}

	void DecreaseMedsAgain() {
	
		PersistantStatsManager.instance.isMedsDecreasing = true;
	}

	#endregion 
}
