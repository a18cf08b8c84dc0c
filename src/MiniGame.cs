/*
 * Base for mini-games. Play stores the parent state and transform. GameWin destroys this object
 * and hides the parent, while GameLose only hides the parent. Play must run before either, since
 * both use the parent manager.
 */
using UnityEngine;

public class MiniGame : MonoBehaviour 
{
	// Members
	protected Transform theTransform;
	protected MiniGameState parentManager;

	public MiniGameState ParentManager 
	{ 
		get { return parentManager; }
	}

	public virtual void Play( MiniGameState theParentManager )
	{
		parentManager = theParentManager;
		theTransform = this.transform;
	}

	public virtual void GameWin()
	{
		if (this.gameObject != null) 
		{
			Destroy (this.gameObject);
		}

		parentManager.gameObject.SetActive(false);
	}

	public virtual void GameLose()
	{
		parentManager.gameObject.SetActive(false);
	}
}
