using System.Collections;
using UnityEngine;

/// <summary>
/// NPC that wanders to random points within wanderRadius of its tether point, waiting a random
/// minWaitBeforeNextWander to maxWaitBeforeNextWander seconds between walks. Subclasses start the
/// first wander; PauseWander and ResumeWander hold and continue whatever was under way.
/// </summary>
public class RandomWanderNPC : PathingNPC
{
	[System.Serializable]
	public class RandomWanderLoadPackage : NPCLoadPackage
	{
		public float wanderRadius;
		public float tetherPointX;
		public float tetherPointY;
		public float minWait;
		public float maxWait;

		public RandomWanderLoadPackage(float theRadius, float theTetherPointX, float theTetherPointY, float theMinWait, float theMaxWait)
		{
			wanderRadius = theRadius;
			tetherPointX = theTetherPointX;
			tetherPointY = theTetherPointY;
			minWait = theMinWait;
			maxWait = theMaxWait;
		}
	}

	protected float wanderRadius = 1.5f;
	protected Vector3 tetherPoint;
	protected float minWaitBeforeNextWander = 1.0f;
	protected float maxWaitBeforeNextWander = 3.0f;
	protected Coroutine waitRoutine;

	private bool tetherSet = false;
	private bool wanderPaused = false;
	private bool resumeWithWait = false;

	public override void Init(Room startingRoom, bool dynamicCreation)
	{
		base.Init(startingRoom, dynamicCreation);

		// The tether is taken from the first placement only, so a later Init keeps it.
		if (!tetherSet)
		{
			tetherPoint = new Vector3(theTransform.position.x, theTransform.position.y, 0.0f);
			tetherSet = true;
		}
	}

	public override void UpdateNPC()
	{
		if (!wanderPaused)
		{
			base.UpdateNPC();
		}
	}

	/// <summary>
	/// Walks to a random point around the tether, ending any wait or pause.
	/// </summary>
	protected virtual void StartNewWander()
	{
		wanderPaused = false;
		resumeWithWait = false;
		if (waitRoutine != null)
		{
			StopCoroutine(waitRoutine);
			waitRoutine = null;
		}

		Vector2 offset = Random.insideUnitCircle * wanderRadius;
		StartPath(tetherPoint + new Vector3(offset.x, offset.y, 0.0f));
	}

	/// <summary>
	/// Arriving, or being told to carry on, ends a pause and waits before the next wander.
	/// </summary>
	protected override void ArrivedAtDestination()
	{
		base.ArrivedAtDestination();
		wanderPaused = false;
		resumeWithWait = false;
		WaitThenWander();
	}

	/// <summary>
	/// Holds the current walk or wait until ResumeWander. Calling it again changes nothing.
	/// </summary>
	public void PauseWander()
	{
		if (wanderPaused)
			return;

		wanderPaused = true;
		if (waitRoutine != null)
		{
			StopCoroutine(waitRoutine);
			waitRoutine = null;
			resumeWithWait = true;
		}
		SetWalkAnimation(Vector3.zero);
	}

	/// <summary>
	/// Continues the walk or the wait that PauseWander held; with nothing held it starts nothing.
	/// </summary>
	public void ResumeWander()
	{
		if (!wanderPaused)
			return;

		wanderPaused = false;
		if (resumeWithWait)
		{
			resumeWithWait = false;
			WaitThenWander();
		}
	}

	void WaitThenWander()
	{
		// A wait already pending is kept, and an inactive object cannot run one.
		if (waitRoutine == null && gameObject.activeInHierarchy)
		{
			waitRoutine = StartCoroutine(WanderWait());
		}
	}

	IEnumerator WanderWait()
	{
		yield return new WaitForSeconds(Random.Range(minWaitBeforeNextWander, maxWaitBeforeNextWander));
		waitRoutine = null;
		StartNewWander();
	}

	public override NPCLoadPackage GetLoadPackage()
	{
		return new RandomWanderLoadPackage(wanderRadius, tetherPoint.x, tetherPoint.y, minWaitBeforeNextWander, maxWaitBeforeNextWander);
	}

	public override void LoadPackageData(NPCLoadPackage package)
	{
		base.LoadPackageData(package);

		RandomWanderLoadPackage wanderPackage = (RandomWanderLoadPackage)package;
		wanderRadius = wanderPackage.wanderRadius;
		tetherPoint = new Vector3(wanderPackage.tetherPointX, wanderPackage.tetherPointY, 0.0f);
		tetherSet = true;
		minWaitBeforeNextWander = wanderPackage.minWait;
		maxWaitBeforeNextWander = wanderPackage.maxWait;
	}
}
