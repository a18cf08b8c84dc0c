/*
 * Loads a cinematic prefab by name from Resources asynchronously, parents it under this state and
 * plays it with the caller's callback, destroying any cinematic still active first. Init must run
 * before use so the base transform is cached and the cinematic camera is initialised.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CinematicState : GameState {

	private		Cinematic					activeCinematic;
	
	public override void Init(){
		
		base.Init();
		// Initialize Cinematic Camera
		theTransform.Find("CinematicCamera").gameObject.GetComponent<CinematicCamera>().Init();

	}
	
	public void PlayCinematic(string cinematicName, Cinematic.CinematicCallback theCallback){
		
		if(activeCinematic != null){
			Destroy(activeCinematic.gameObject);
		}
		
		
		
		StartCoroutine(LoadCinematicFromResourceAsync(cinematicName, theCallback));
		
	}
	/// <summary>
	/// Waits on the Resources request, then names the clone after the prefab, dropping Unity's
	/// "(Clone)" suffix. activeCinematic is only reassigned here, once loading completes.
	/// </summary>
	IEnumerator LoadCinematicFromResourceAsync(string cinematicname, Cinematic.CinematicCallback theCallback){
		
		ResourceRequest request = Resources.LoadAsync<GameObject>("Cinematics/" + cinematicname);
		yield return request;
		GameObject cinematicPrefab = request.asset as GameObject;
		
		GameObject cinematicObj = Instantiate(cinematicPrefab, Vector3.zero, Quaternion.identity);
		cinematicObj.name = cinematicPrefab.name;
		cinematicObj.transform.parent = transform;
		
		activeCinematic = cinematicObj.GetComponent<Cinematic>();
		activeCinematic.Play(theCallback);
		
	}
	
}
