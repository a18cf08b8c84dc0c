/*
 * Collapses each wiper in turn with a DOTween scale, 0.75 seconds apiece. Once every wiper is
 * done, the object deactivates itself.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class C64RevealWipes : MonoBehaviour
{
	public GameObject[] Wipers;

	private float lerpValue;

	private int index;

	private bool startLerp = true;

	private void Start()
	{
		StartCoroutine(WipeLerp());
	}

	private IEnumerator WipeLerp()
	{
		for (int i = 0; i < Wipers.Length; i++)
		{
			// Scales x and z to 0 and y to 16. The wait below keeps the wipes strictly sequential.
			Wipers[index].transform.DOScale(new Vector3(0f, 16f, 0f), 0.75f).SetEase(Ease.Linear);
			yield return new WaitForSeconds(0.75f);
			index++;
		}
		if (index == Wipers.Length)
		{
			base.gameObject.SetActive(false);
		}
	}
}
