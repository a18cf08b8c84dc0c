/*
 * On Awake, starts the MiniGame found in this object or its children, passing this as parent
 * state.
 */
using UnityEngine;

public class MiniGameEditorPlayer : MiniGameState 
{
	private void Awake()
	{
		MiniGame theGame = this.gameObject.GetComponentInChildren<MiniGame>();
		theGame.Play(this);
	}
}
