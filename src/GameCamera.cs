/*
 * Drives the game camera with tweened moves and zooms, each of which cancels its predecessor. A
 * child sprite handles black screen fades, and a LateUpdate follow shifts the camera only when the
 * player leaves a central dead zone. Init must run before the other methods: it caches the camera
 * and transform and stores the starting orthographic size as RestSize. Following is off while
 * FreeCam is true and whenever WorldManager disallows transitions.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class GameCamera : MonoBehaviour
{
	public static GameCamera instance;

	Camera theCamera;
	SpriteRenderer fadeSprite;
	Transform theTransform;

	float restSize;

	public float RestSize
	{
		get
		{
			return restSize;
		}
	}

	Tweener moveTween;
	Tweener zoomTween;

    //edgePercentages decide how far on the edge of the screen the player can go before the camera is moved.
    //percentage 0f is the left edge, 1f is the right edge
    public float edgePercentageLeft = 0.25f;
	/// <summary>
	/// Right and top are measured inward from their own edges, so 0.25 puts the right limit at
	/// viewport x 0.75.
	/// </summary>
	public float edgePercentageRight = 0.25f;
	public float edgePercentageBottom = 0.25f;
	public float edgePercentageTop = 0.25f;

	bool freeCam = true;

	public bool FreeCam
	{
		set
		{
			freeCam = value;
		}
		get
		{
			return freeCam;
		}
	}

	void Awake()
	{
		fadeSprite = GetComponentInChildren<SpriteRenderer>();
	}

	public void Init()
	{
		instance = this;
		theCamera = gameObject.GetComponent<Camera>();
		theTransform = transform;

		restSize = theCamera.orthographicSize;
	}

	/// <summary>
	/// Each enable starts fully black and fades clear over 1 s. It also fades the UI in when the UI
	/// camera exists; OnDisable sets black again for the next enable.
	/// </summary>
	void OnEnable()
	{
		fadeSprite.color = new Color(0f, 0f, 0f, 1f);
		fadeSprite.DOFade(0f, 1f).SetEase(Ease.Linear);

        if (MainUiCamera.instance != null)
        {
		    MainUiCamera.instance.ScreenFadeIn(1f);
        }
	}

	void OnDisable()
	{
		fadeSprite.color = new Color(0f, 0f, 0f, 1f);
	}

	public Camera GetCamera()
	{
		return theCamera;
	}

	/// <summary>
	/// Kills any running move first, or the tween would keep pulling the camera away from the new
	/// position.
	/// </summary>
	public void SetCameraPosition(Vector3 newPosition)
	{
		if (moveTween != null)
			moveTween.Kill();

		theTransform.position = newPosition;
	}

	public void MoveCamera(Vector3 newPosition, float moveTime, float moveDelay = 0.0f)
	{
		if (moveTween != null)	
		moveTween.Kill();

		moveTween = theTransform.DOMove(newPosition, moveTime, false).SetEase(Ease.Linear).SetDelay(moveDelay);

	}

	public void ZoomCamera(float newSize, float zoomTime, Ease easeType = Ease.Linear, float zoomDelay = 0.0f)
	{
		if (zoomTween != null)
			zoomTween.Kill();

		zoomTween = theCamera.DOOrthoSize(newSize, zoomTime).SetEase(easeType).SetDelay(zoomDelay);
	}

	public void SetCameraZoom(float newSize)
	{
		if (zoomTween != null)
			zoomTween.Kill();

		theCamera.orthographicSize = newSize;
	}

	/// <summary>
	/// Fades to black in the last quarter of fadetime, then back out over another quarter. For 2 s:
	/// black from 1.5 s to 2.0 s, clear again by 2.5 s.
	/// </summary>
	public void ScreenFadeOutIn(float fadetime)
	{
		fadeSprite.color = new Color(0f, 0f, 0f, 0f);

		float fasterFade = fadetime * 0.25f;

		fadeSprite.DOFade(1f, fasterFade).SetDelay(fadetime - fasterFade).SetEase(Ease.InOutSine);
		fadeSprite.DOFade(0f, fasterFade).SetDelay(fadetime).SetEase(Ease.InOutSine);
	}

	/// <summary>
	/// Waits fadetime, then fades to black over fadetime, so 1 s ends black at 2 s.
	/// </summary>
	public void ScreenFadeOut(float fadetime)
	{
		fadeSprite.color = new Color(0f, 0f, 0f, 0f);
		fadeSprite.DOFade(1f, fadetime).SetDelay(fadetime).SetEase(Ease.InOutSine);
	}

	/// <summary>
	/// An axis inside the dead zone is zeroed. Outside it, the overshoot in viewport units is added
	/// to the world position, so with a left limit of 0.25 a player at x 0.1 moves the camera by
	/// -0.15 each frame until back inside.
	/// </summary>
	void LateUpdate()
	{
		if (WorldManager.instance.CanTransition() && !freeCam)
		{
			Vector3 result = theCamera.WorldToViewportPoint(Player.instance.GetColliderCenterWorldPosition());
			// The viewport z is the player's distance from the camera, not a push; the camera keeps its depth.
			result.z = 0f;
			
			if (result.x < edgePercentageLeft)
			{
				result.x = result.x - edgePercentageLeft;
			}
			else if (result.x > 1.0f - edgePercentageRight)
			{
				result.x = result.x - (1.0f - edgePercentageRight);
			}
			else
			{
				result.x = 0.0f;
			}

			if (result.y < edgePercentageBottom)
			{
				result.y = result.y - edgePercentageBottom;
			}
			else if (result.y > 1f - edgePercentageTop)
			{
				result.y = result.y - (1f - edgePercentageTop);
			}
			else
			{
				result.y = 0f;
			}

			if (result != Vector3.zero)
			{
				theTransform.position += result;
			}
		}
	}


}
