/*
 * Base for game states; Init caches the state's own Transform for subclasses.
 */
using UnityEngine;

public class GameState : MonoBehaviour {

	protected	Transform					theTransform;
	
	public virtual void Init(){
		theTransform = transform;
	}
	
	
}
