using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// NPC that walks to a point along a path found by the A* grid, at speed units per second. It
/// steers its collider centre through the waypoints, and calls ArrivedAtDestination at the last.
/// </summary>
public class PathingNPC : NPC
{
	protected float speed = 1.0f;
	protected Path thePath;
	protected int currPathIndex = -1;

	/// <summary>
	/// Paths from the collider centre to targetPoint. Without a scanned grid the NPC walks
	/// straight there.
	/// </summary>
	public virtual void StartPath(Vector3 targetPoint)
	{
		Vector3 start = GetColliderCenterWorldPosition();
		start.z = 0.0f;
		targetPoint.z = 0.0f;

		thePath = null;
		if (AstarPath.active != null)
		{
			thePath = AstarPath.active.FindPath(start, targetPoint);
		}
		if (thePath == null)
		{
			thePath = new Path(new List<Vector3> { targetPoint });
		}
		currPathIndex = 0;
	}

	public override void UpdateNPC()
	{
		base.UpdateNPC();

		if (thePath == null || currPathIndex < 0)
			return;

		// A dynamic body (pushed by the player, or mid-leap) is moved by physics, not by the path.
		if (theRigidBody != null && theRigidBody.bodyType == RigidbodyType2D.Dynamic)
			return;

		List<Vector3> waypoints = thePath.vectorPath;
		Vector3 position = GetColliderCenterWorldPosition();
		position.z = 0.0f;
		Vector3 move = Vector3.zero;
		float step = speed * Time.deltaTime;

		// Waypoints closer than this frame's step are passed and the rest of the step goes on.
		while (step > 0.0f && currPathIndex < waypoints.Count)
		{
			Vector3 toNext = waypoints[currPathIndex] - (position + move);
			toNext.z = 0.0f;
			float distance = toNext.magnitude;
			if (distance <= step)
			{
				move += toNext;
				step -= distance;
				currPathIndex++;
			}
			else
			{
				move += toNext / distance * step;
				step = 0.0f;
			}
		}

		theTransform.position += move;

		if (currPathIndex >= waypoints.Count)
		{
			// Cleared first, so an override that does not call the base arrives only once.
			thePath = null;
			currPathIndex = -1;
			ArrivedAtDestination();
		}
		else if (Time.deltaTime > 0.0f)
		{
			SetWalkAnimation(move / Time.deltaTime);
		}
	}

	/// <summary>
	/// Stops and clears the path. Subclasses decide what comes next.
	/// </summary>
	protected virtual void ArrivedAtDestination()
	{
		thePath = null;
		currPathIndex = -1;
		SetWalkAnimation(Vector3.zero);
	}

	/// <summary>
	/// The waypoints belong to the room that was left, so the path is dropped.
	/// </summary>
	protected override void MoveToNewRoomByDoor()
	{
		thePath = null;
		currPathIndex = -1;
		base.MoveToNewRoomByDoor();
	}

	/// <summary>
	/// Sets the walk parameters the animators have, facing the way of a non-zero velocity: right
	/// 0, up 1, left 2 (sprite mirrored), down 3.
	/// </summary>
	protected void SetWalkAnimation(Vector3 velocity)
	{
		if (theAnimator == null)
			return;

		if (Utils.ContainsParam(theAnimator, "Velocity"))
			theAnimator.SetFloat("Velocity", velocity.magnitude);

		if (Utils.ContainsParam(theAnimator, "xVel"))
			theAnimator.SetFloat("xVel", velocity.x);

		if (Utils.ContainsParam(theAnimator, "yVel"))
			theAnimator.SetFloat("yVel", velocity.y);

		if (velocity == Vector3.zero)
			return;

		float angle = Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg;
		if (angle < 0.0f)
			angle += 360.0f;

		int dir = 0;
		if (angle <= 45.0f || angle >= 315.0f)
			dir = 0;
		else if (angle > 45.0f && angle < 135.0f)
			dir = 1;
		else if (angle >= 135.0f && angle <= 225.0f)
			dir = 2;
		else
			dir = 3;

		if (theRenderer != null)
			theRenderer.transform.localScale = new Vector3(dir == 2 ? -1.0f : 1.0f, 1.0f, 1.0f);

		if (Utils.ContainsParam(theAnimator, "Direction"))
			theAnimator.SetInteger("Direction", dir);
	}
}
