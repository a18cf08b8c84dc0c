/*
 * Hosts mini-games and a full-screen colour fader. Init finds the children named Fader and
 * MiniGameCamera, hides the fader and initialises the camera. PlayMiniGame destroys any current
 * mini-game, recentres the mini-game camera and loads the named prefab from Resources
 * asynchronously, passing this state to it. FadeOverlayColor tweens the fader between two colours
 * with DOTween, and the sprite is hidden again once a fade ends nearly transparent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MiniGameState : GameState {
	
	private		MiniGame					activeMiniGame;
	private		SpriteRenderer				faderSprite;
	public		SpriteRenderer				FaderSprite		{ 	get{	return	faderSprite;	}		}
	private		Tween						fadeTween;
	
	public override void Init(){
		
		base.Init();

		// Only direct children are scanned, so Fader and MiniGameCamera must sit immediately under
		// this object; FadeOverlayColor relies on faderSprite being found here.
		foreach(Transform trans in theTransform){
			
			if(trans.gameObject.name == "Fader"){
				faderSprite = trans.gameObject.GetComponent<SpriteRenderer>();
				faderSprite.enabled = false;
			} else if(trans.gameObject.name == "MiniGameCamera"){
				trans.gameObject.GetComponent<MiniGameCamera>().Init();
			}
		}

	}
	
	public void PlayMiniGame(string miniGameName){
		
		if(activeMiniGame != null){
			Destroy(activeMiniGame.gameObject);
		}
		
		MiniGameCamera.instance.transform.localPosition = Vector3.zero;
		
		StartCoroutine(LoadMiniGameFromResourceAsync(miniGameName));
		
	}
	IEnumerator LoadMiniGameFromResourceAsync(string miniGameName){
		
		ResourceRequest request = Resources.LoadAsync<GameObject>("MiniGames/" + miniGameName);
		yield return request;
		GameObject miniGamePrefab = request.asset as GameObject;
		
		GameObject miniGameObj = Instantiate(miniGamePrefab, Vector3.zero, Quaternion.identity);
		miniGameObj.name = miniGamePrefab.name;
		miniGameObj.transform.parent = transform;
		
		activeMiniGame = miniGameObj.GetComponent<MiniGame>();
		activeMiniGame.Play(this);
		
	}
	
	
	public void FadeOverlayColor(Color startColor, Color endColor, float fadeTime, float delay = 0, TweenCallback onCompleteCallback = null){
		
		// Killing without completing means an interrupted fade's OnComplete, and so its callback,
		// never runs; the new fade restarts from startColor, not from the colour already reached.
		if(fadeTween != null){
			fadeTween.Kill(false);
		}
		
		// initial settings:
		faderSprite.enabled = true;
		faderSprite.color = startColor;
		
		// SetUpdate(true) makes the tween run on unscaled time, so fades keep going while
		// Time.timeScale is 0.
		fadeTween = faderSprite.DOColor(endColor, fadeTime).SetEase(Ease.Linear)
                                                       .SetDelay(delay).SetUpdate(true)
                                                       .OnComplete(() => {
                                                           FadeComplete();
                                                           if(onCompleteCallback != null){
                                                               onCompleteCallback();
                                                           }
                                                       });
		
		
	}
	private void FadeComplete(){
		
		// Alpha at or below 0.01 counts as transparent: a fade to (0,0,0,0) hides the sprite,
		// while a fade to black with alpha 1 leaves it covering the view.
		if(faderSprite.color.a <= 0.01f){
			faderSprite.enabled = false;
		}
		
	}

}
