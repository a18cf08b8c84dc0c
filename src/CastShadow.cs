/*
 * An empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class CastShadow : MonoBehaviour 
{
	
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

}
