/*
 * Gives this object's material a new color about once a second, picked at random from one of two
 * eight-color palettes. Awake chooses the palette from the object's name. Update then starts
 * SwitchColor whenever no switch is pending, and the didFunction flag keeps it to one coroutine at
 * a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C64Stripes : MonoBehaviour 
{

	/// <summary>
	/// True from the moment SwitchColor starts until its color is applied; while it is true, Update
	/// starts no further coroutine.
	/// </summary>
	bool didFunction;
	Renderer rend;
	List<int> usedValues = new List<int>();

	Color[] colors = new Color[8];

	void Awake () 
	{
		rend = GetComponent<Renderer>();

		// The branch is picked by exact GameObject name, so renaming the object in the scene
		// changes or removes its palette.
		if (gameObject.transform.name == "OldschoolStripes")
		{
			colors[0] = new Color32(0, 0, 0, 255);
			colors[1] = new Color32(255, 255, 255, 255);
			colors[2] = new Color32(136, 0, 0, 255);
			colors[3] = new Color32(170, 255, 238, 255);
			colors[4] = new Color32(204, 68, 204, 255);
			colors[5] = new Color32(0, 204, 85, 255);
			colors[6] = new Color32(0, 0, 170, 255);
			colors[7] = new Color32(238, 238, 119, 255);
		}
		else if (gameObject.transform.name == "OldschoolBackground")
		{
			colors[0] = new Color32(221, 136, 8, 255);
			colors[1] = new Color32(102, 68, 0, 255);
			colors[2] = new Color32(255, 119, 119, 255);
			colors[3] = new Color32(51, 51, 51, 255);
			colors[4] = new Color32(119, 119, 119, 255);
			colors[5] = new Color32(170, 255, 102, 255);
			colors[6] = new Color32(0, 136, 255, 255);
			colors[7] = new Color32(187, 187, 187, 255);
		}
	}

	void Update () 
	{
		if (!didFunction)
		{
			StartCoroutine(SwitchColor());
		}
	}

	IEnumerator SwitchColor()
	{
		// Set before the one-second wait so Update calls during the pause don't stack more
		// coroutines; it is cleared only after the color is applied.
		didFunction = true;
		yield return new WaitForSeconds(1f);
		// The integer overload of Random.Range excludes its max, so with eight colors the index is
		// 0 to 7.
		rend.material.SetColor("_Color", colors[UniqueRandomInt(0, colors.Length)]);
		didFunction = false;
	}

	public int UniqueRandomInt(int min, int max)
	{
		int tempInt = UnityEngine.Random.Range(min, max);

		// The empty-bodied loop keeps redrawing for as long as the drawn value is already in
		// usedValues.
		for (; usedValues.Contains(tempInt); tempInt = UnityEngine.Random.Range(min, max)) ;

		return tempInt;
	}
}
