/*
 * Plays a scripted neighbourhood cutscene on the shared cinematic camera. Play resets the camera,
 * finds named children, sets their starting scale, colour or visibility, and then starts a
 * coroutine. That coroutine builds one DOTween sequence of camera zooms and pans, sprite fades and
 * timed Animator triggers, which runs for 33 seconds. When the final window fade completes, the
 * screen fades to black for one second. CinematicComplete then switches the game panel back to
 * world state and destroys the object. Pressing either action button kills the sequence and
 * completes at once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NeighbourhoodCinematic : Cinematic {

	/// <summary>
	/// Held in a field so Update can kill it on a skip. It is null until the coroutine builds it
	/// after its first yield.
	/// </summary>
	private Sequence neighbourhoodSequence;
	/// <summary>
	/// The window's closing fade-in. The coroutine waits on this tween, not on the whole sequence,
	/// to know that the cutscene has ended.
	/// </summary>
	private Tween lastTween;

	// objects
	private Transform poisionWaterWindow;
	private SpriteRenderer poisionWaterWindowRend;
	private Material treelineMat;
	private Camera cinematicCam;

	private Transform oilTruckTransform;
	private SpriteRenderer oilTruckRend;
	private SpriteRenderer enitity;
	private SpriteRenderer hoseHeld;
	private SpriteRenderer hoseDropped;

	
	private Animator poisonWaterSquirrel;
	private Transform poisonWaterSquirrelTransform;
	private SpriteRenderer poisonWaterSquirrelRend;
	
	private SpriteRenderer poisonWaterOldLadyRend;
	private Animator poisonWaterOldLady;

	private SpriteRenderer poisonWaterJogger;
	private Actor poisonWaterJoggerActor;
	private Image panelDark;
	private Image panelLight;
	private Text joggerText;

	private SpriteRenderer poisonWater;

	private GameObject fireRend;

	private Transform playerTrans;

	private FMOD.Studio.EventInstance engineBurstDistant;
	private FMOD.Studio.EventInstance planeHumDistant;

	public override void Play(CinematicCallback theCallback)
	{
		base.Play(theCallback);
		PersistantStatsManager.instance.isMedsDecreasing = false;
		// ResetCamera restores the stored start values, then position and size are overridden to
		// the origin and 3. This gives the first zoom, from 3 to 4, a known starting state.
		CinematicCamera.instance.ResetCamera();
		cinematicCam = CinematicCamera.instance.GetCamera();
		cinematicCam.gameObject.transform.localPosition = new Vector3(0,0,0);
		cinematicCam.orthographicSize = 3;

		// GetComponentsInChildren includes this object's own transform. Children are matched by
		// exact name, and each field below stays null if no child carries its name.
		Transform[] childList = this.transform.GetComponentsInChildren<Transform>();
		foreach(Transform child in childList)
		{
			if(child.name == "PoisonWaterWindow")
			{
				poisionWaterWindow = child;
				// The window starts at scale 4, the same scale the sequence returns it to from
				// 31s, so the cutscene ends framed as it began.
				poisionWaterWindow.localScale = new Vector3(4,4,4);
				poisionWaterWindowRend = child.GetComponent<SpriteRenderer>();
				poisionWaterWindowRend.color = new Color(1,1,1,1);
			}	
			else if(child.name == "PoisonWaterOilTruck")
			{
				oilTruckTransform = child;
				oilTruckRend = child.GetComponent<SpriteRenderer>();
				// The truck is hidden outright rather than faded. OilTruckVisible re-enables it at
				// 7s, as its X move begins.
				oilTruckRend.enabled = false;
			}
			else if(child.name == "PoisonWaterEnitity")
			{
				enitity = child.GetComponent<SpriteRenderer>();
				// Sprites that appear later start at alpha 0, so each later DOColor to full white
				// fades them in from transparent.
				enitity.color = new Color(1,1,1,0);
			}
			else if(child.name == "HoseHeld")
			{
				hoseHeld = child.GetComponent<SpriteRenderer>();
				hoseHeld.color = new Color(1,1,1,0);
			}
			else if(child.name == "PoisonWater")
			{
				poisonWater = child.GetComponent<SpriteRenderer>();
				poisonWater.color = new Color(1,1,1,0);
			}
			else if(child.name == "HoseDropped")
			{
				hoseDropped = child.GetComponent<SpriteRenderer>();
				hoseDropped.color = new Color(1,1,1,0);
			}
			else if(child.name == "PoisonWaterOldLady")
			{
				poisonWaterOldLadyRend = child.GetComponent<SpriteRenderer>();
				poisonWaterOldLady = child.GetComponent<Animator>();
			}
			else if(child.name == "PoisonWaterSquirrel")
			{
				poisonWaterSquirrel = child.GetComponent<Animator>();
				poisonWaterSquirrelTransform = child;
				poisonWaterSquirrelRend = child.GetComponent<SpriteRenderer>();

			}
			else if(child.name == "PoisonWaterJogger")
			{
				poisonWaterJogger = child.GetComponent<SpriteRenderer>();
				poisonWaterJogger.color = new Color(1,1,1,0);
			}
			else if(child.name == "JoggerCanvas")
			{
				Transform[] canvasChildList = child.GetComponentsInChildren<Transform>();
				foreach(Transform canvasChild in canvasChildList)
				{
					if(canvasChild.name == "PanelDark")
					{
						panelDark = canvasChild.GetComponent<Image>();
						// Only alpha is zeroed here. The sequence tweens to these same RGB values
						// with alpha 1 at 26s and alpha 0 at 30s, so the two sets of values must
						// stay in step.
						panelDark.color = new Color(72/255f,72/255f,94/255f,0);
					}
					else if(canvasChild.name == "PanelLight")
					{
						panelLight = canvasChild.GetComponent<Image>();
						panelLight.color = new Color(119/255f,119/255f,149/255f,0);
					}
					else if(canvasChild.name == "Text")
					{
						joggerText = canvasChild.GetComponent<Text>();
						joggerText.color = new Color(1,1,1,0);
					}
				}
			}
		}

		StartCoroutine(NeighbourhoodSequence());
	}

	IEnumerator NeighbourhoodSequence()
	{
		// A zero-second wait still defers the rest to a later frame, after Play has returned.
		yield return new WaitForSeconds(0f);

		neighbourhoodSequence = DG.Tweening.DOTween.Sequence();
		// Kept paused while inserts are added and started by Play below. Insert times are absolute
		// seconds from the sequence start, so overlapping inserts run together.
		neighbourhoodSequence.Pause();
		// Orthographic size is tweened through getter and setter lambdas. Here it zooms out from 3
		// to 4 over 1.5s, while the window scales from 4 to 17 and fades out between 0.5s and
		// 1.5s.
		neighbourhoodSequence.Insert(0f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 4f , 1.5f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(0.0f,poisionWaterWindow.DOScale(new Vector3(17,17,17),1.5f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(0.5f,poisionWaterWindowRend.DOColor(new Color(1,1,1,0),1).SetEase(Ease.InQuad));
		// At 2s the camera pans down to local (0.4, -2.5) and zooms in to size 1.5 over 2s.
		neighbourhoodSequence.Insert(2f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(.4f,-2.5f,0),2f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(2f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 1.5f , 2f).SetEase(Ease.InQuad));
		// The truck appears at 7s just as its X move starts, and the camera follows it from 8s to
		// 9s.
		neighbourhoodSequence.InsertCallback(7f,OilTruckVisible);
		neighbourhoodSequence.Insert(7f,oilTruckTransform.DOLocalMoveX(.27f,2f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(8f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(.27f,-1.4f,0),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(8f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 2f , 1f).SetEase(Ease.InQuad));
		// The entity sprite fades in from 9s to 10s, holds, and fades out from 11s to 12s.
		neighbourhoodSequence.Insert(9f,enitity.DOColor(new Color(1,1,1,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(11f,enitity.DOColor(new Color(1,1,1,0),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(12f,hoseHeld.DOColor(new Color(1,1,1,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(12.5f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(1.75f,-1.75f,0),2f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(12.5f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 1f , 2f).SetEase(Ease.InQuad));
		// The poison water fades in over 4s and ends at 17s, when the held hose is crossfaded to
		// the dropped one over 0.5s.
		neighbourhoodSequence.Insert(13f,poisonWater.DOColor(new Color(1,1,1,1),4f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(17f,hoseHeld.DOColor(new Color(1,1,1,0),.5f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(17f,hoseDropped.DOColor(new Color(1,1,1,1),.5f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(18.5f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(1.6f,-3f,0),1.5f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(18.5f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 1f , 1.5f).SetEase(Ease.InQuad));
		// Squirrel triggers fire at 20s and 20.25s, and AttackPosition also snaps the squirrel to
		// a fixed local position. At 20.5s the squirrel is hidden as the old lady's Attacked
		// trigger starts, and Dead follows at 22.5s.
		neighbourhoodSequence.InsertCallback(20f,SitUp);
		neighbourhoodSequence.InsertCallback(20.25f,AttackPosition);
		neighbourhoodSequence.InsertCallback(20.5f,SquirrelDisable);
		neighbourhoodSequence.InsertCallback(22.5f,OldLadyDead);
		neighbourhoodSequence.Insert(24.5f,poisonWaterJogger.DOColor(new Color(1,1,1,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(25f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(-1.16f,-1.14f,0),1).SetEase(Ease.InQuad));
		// The caption panels and text fade in at 26s and out at 30s, so the jogger text is fully
		// visible from 27s to 30s.
		neighbourhoodSequence.Insert(26f,panelDark.DOColor(new Color(72/255f,72/255f,94/255f,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(26f,panelLight.DOColor(new Color(119/255f,119/255f,149/255f,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(26f,joggerText.DOColor(new Color(1,1,1,1),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(30f,panelDark.DOColor(new Color(72/255f,72/255f,94/255f,0),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(30f,panelLight.DOColor(new Color(119/255f,119/255f,149/255f,0),1).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(30f,joggerText.DOColor(new Color(1,1,1,0),1).SetEase(Ease.InQuad));
		// From 31s, the camera position, window scale and camera size return over 2s to the
		// origin, 4 and 4, ending at 33s.
		neighbourhoodSequence.Insert(31f,cinematicCam.gameObject.transform.DOLocalMove(new Vector3(0,0,0),2f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(31f,poisionWaterWindow.DOScale(new Vector3(4,4,4),2f).SetEase(Ease.InQuad));
		neighbourhoodSequence.Insert(31f,DG.Tweening.DOTween.To(() => cinematicCam.orthographicSize, x => cinematicCam.orthographicSize = x, 4f , 2f).SetEase(Ease.InQuad));
		// Stored before insertion so the coroutine can wait on it. Inserted at 32.5s with a length
		// of 0.5s, it ends at 33s, together with the sequence's other last tweens.
		lastTween = poisionWaterWindowRend.DOColor(new Color(1,1,1,1),.5f).SetEase(Ease.InQuad);
		neighbourhoodSequence.Insert(32.5f,lastTween);
		
		neighbourhoodSequence.Play();
		
		// After the last tween, a one-second fade to black plays, followed by a one-second wait,
		// so the object is destroyed only once the screen is black.
		yield return lastTween.WaitForCompletion();
		CinematicCamera.instance.ScreenFadeOut(1f);
		
		yield return new WaitForSeconds(1f);
		
		CinematicComplete();
	}

	void SitUp()
	{
		// Trigger names must match parameters in the squirrel's Animator controller.
		poisonWaterSquirrel.SetTrigger("SitUp");
	}
	
	void AttackPosition()
	{
		poisonWaterSquirrel.SetTrigger("DrinkAttack");
		poisonWaterSquirrelTransform.localPosition = new Vector3(1,-3.0664f,0);
	}

	void SquirrelDisable()
	{
		poisonWaterSquirrelRend.enabled = false;
		poisonWaterOldLady.SetTrigger("Attacked");
	}

	void OldLadyDead()
	{
		poisonWaterOldLady.SetTrigger("Dead");
	}

	void OilTruckVisible()
	{
		oilTruckRend.enabled = true;
	}

	void Start()
	{
		// Requests a music intensity change from MusicSelector once, when the object starts,
		// separately from Play.
		MusicSelector.instance.SetIntensity(2, 2.5f);
	}

	void Update()
	{
		// A skip ends early and kills the sequence; the coroutine started in Play ends with the
		// object.
		if(UnityEngine.Input.GetButtonDown("JUMP/ACTION") || UnityEngine.Input.GetButtonDown("INTERACT"))
		{
			// The null check covers a press during the frame before the coroutine creates the
			// sequence.
			if(neighbourhoodSequence != null)
			{
				neighbourhoodSequence.Kill();
			}
			CinematicComplete();
		}
	}

	public override void CinematicComplete()
	{
		// World state is restored before the base destroys the object and fires the callback, so
		// the callback sees the panel already switched.
		GamePanel.instance.SwitchToWorldState();
		base.CinematicComplete();
	}
}
