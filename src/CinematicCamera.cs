/*
 * Singleton cinematic camera. Init registers the instance and records the starting orthographic
 * size and local position, which ResetCamera later restores, so Init must run first. A child
 * sprite fades the screen in from black on enable, and fades it back to black in ScreenFadeOut.
 */
using UnityEngine;
using DG.Tweening;

public class CinematicCamera : MonoBehaviour
{
	public static CinematicCamera instance;

	private Camera thisCam;
	private SpriteRenderer fadeSprite;
	private float startingSize;
	private Vector3 startingPos;

	
	void Awake()
	{
		fadeSprite = GetComponentInChildren<SpriteRenderer>();
	}

	public void Init()
	{
		instance = this;
		thisCam = transform.GetComponent<Camera>();
		startingSize = thisCam.orthographicSize;
		startingPos = transform.localPosition;
	}

	void OnEnable()
	{
		// Forced to opaque black first, so the half-second linear fade always reveals the scene
		// from full black.
		fadeSprite.color = new Color( 0,0,0,1 );   
		fadeSprite.DOFade(0,.5f).SetEase(Ease.Linear);
	}

	void OnDisable()
	{
		fadeSprite.color = new Color( 0,0,0,1 );   
	}

	public void ScreenFadeOut(float fadetime)
	{
		fadeSprite.color = new Color( 0,0,0,0 );   
		fadeSprite.DOFade(1,fadetime).SetEase(Ease.Linear);
	}

	public void ResetCamera()
	{
		thisCam.orthographicSize = startingSize;
		thisCam.transform.localPosition = startingPos;
	}

	public Camera GetCamera()
	{
		return thisCam;
	}

	public float GetStartingSize()
	{
		return startingSize;
	}

	public Vector3 GetStartingPos()
	{
		return startingPos;
	}

}
