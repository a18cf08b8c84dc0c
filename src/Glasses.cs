/*
 * Runs a distortion overlay whose _BumpAmt the tweens drive. Init adds an empty GlassesMesh child,
 * finds the BlurSprite child and gives it its own copy of the overlay material. TurnOnGlasses
 * ramps the distortion up, then keeps it pulsing between 50 and 47.5. TurnOffGlasses fades it to
 * zero and only then clears glassesEnabled.
 */
using UnityEngine;
using DG.Tweening;

public class Glasses : MonoBehaviour
{
	public static Glasses instance;

	Material theMaterial;
	Transform theTransform;
	Tweener distortionTween;

	public bool glassesEnabled { get; private set; }

	SpriteRenderer theRenderer;
	float endDistortionAmount = 50f;

	public void Init()
	{
		instance = this;
		theTransform = transform;

		GameObject glassesMeshObject = new GameObject("GlassesMesh");
		glassesMeshObject.transform.parent = theTransform;
		glassesMeshObject.transform.localPosition = new Vector3(0f, -0.85f, 0f);

		foreach (Transform child in theTransform)
		{
			if (child.gameObject.name == "BlurSprite")
			{
				theRenderer = child.gameObject.GetComponent<SpriteRenderer>();
			}
		}
		// A copy, so tweening _BumpAmt leaves the shared material untouched.
		theMaterial = new Material(VisualBank.instance.GlassesOverlayMaterial);
		theRenderer.material = theMaterial;
	}

	void Update()
	{

	}

	public void MoveGlasses(Vector3 newPoint)
	{
		theTransform.position = newPoint + Vector3.back * 5f;
	}

	public void TurnOnGlasses(float startingAmount)
	{
		glassesEnabled = true;

		if (distortionTween != null)
			distortionTween.Kill();

		// startingAmount is both the start offset and the duration: the value starts at 50 minus
		// it and rises one unit per second. An amount of 20 starts at 30 and reaches 50 after 20
		// s.
		float valueToSetGlasses = endDistortionAmount - (startingAmount / 50f) * endDistortionAmount;

		theMaterial.SetFloat("_BumpAmt", (valueToSetGlasses));
		distortionTween = theMaterial.DOFloat(endDistortionAmount, "_BumpAmt", startingAmount).SetEase(Ease.Linear).OnComplete(StartDistortionTween);
	}
	void StartDistortionTween()
	{
		distortionTween = theMaterial.DOFloat(endDistortionAmount * 0.95f, "_BumpAmt", 3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}
	public void TurnOffGlasses()
	{
		if (distortionTween != null)
			distortionTween.Kill();

		distortionTween = theMaterial.DOFloat(0f, "_BumpAmt", 0.25f).SetEase(Ease.Linear).OnComplete(TurnOffRenderer);
	}

	void TurnOffRenderer()
	{
		glassesEnabled = false;
	}
}
