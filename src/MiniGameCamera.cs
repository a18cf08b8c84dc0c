/*
 * Controls the mini-game camera and its child fade sprite. Each enable starts black and fades to
 * clear over 0.5 seconds, and disabling resets it to black. ScreenFadeOut fades from clear to
 * black over the given time. Awake finds the sprite, and Init sets the singleton and camera.
 */
using UnityEngine;
using DG.Tweening;

public class MiniGameCamera : MonoBehaviour 
{
	// Singleton
	public static MiniGameCamera instance;

	// Members
	Camera theCamera;
	SpriteRenderer fadeSprite;
	
	public Camera Camera {
		get { return theCamera; }
	}
	
	private void Awake()
	{
		fadeSprite = GetComponentInChildren<SpriteRenderer>();
	}

	public void Init()
	{	
		// Setup singleton
		instance = this;

		// Get the Camera component of this gameObject
		theCamera = this.gameObject.GetComponent<Camera>();
		
	}


	public void ScreenFadeOut(float fadetime)
	{
		fadeSprite.color = new Color(0,0,0,0);
		fadeSprite.DOFade(1.0f, fadetime).SetEase(Ease.Linear);
	}

	private void OnEnable()
	{
		fadeSprite.color = new Color(0,0,0,1);
		fadeSprite.DOFade(0.0f, 0.5f).SetEase(Ease.Linear);
	}


	private void OnDisable()
	{
		fadeSprite.color = new Color(0,0,0,1);
	}
}
