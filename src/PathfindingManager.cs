using UnityEngine;

/// <summary>
/// Owns the A* graph of the loaded zone and rescans it when the zone's geometry changes.
/// </summary>
public class PathfindingManager : MonoBehaviour
{
	public static PathfindingManager instance;

	AstarPath astar;

	public void Init()
	{
		instance = this;
		astar = GetComponent<AstarPath>();
		if (astar == null)
		{
			astar = gameObject.AddComponent<AstarPath>();
		}
	}

	/// <summary>
	/// Rescans the walkable grid over the active zone: after it loads and whenever a room is
	/// shown, since hidden rooms switch their colliders off.
	/// </summary>
	public void UpdatePathfinding()
	{
		Zone zone = WorldManager.instance.GetActiveZone();
		astar.scanRoot = zone != null ? zone.transform : null;
		AstarPath.active = astar;
		astar.Scan();
	}
}
