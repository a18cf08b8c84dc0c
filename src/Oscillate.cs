/*
 * Update is empty, so this component has no per-frame effect.
 */
using UnityEngine;

public class Oscillate : MonoBehaviour 
{
	float oscRange = 0.08f;
	float oscPhase = 0.04f;

	void Update () 
	{
	}
}
