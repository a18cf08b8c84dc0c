// Stand-in for the A* Pathfinding library's Path (namespace Pathfinding): a found path. A stand-in,
// not the library's code: it holds the waypoints, in world space, from the start to the end.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	public class Path {
		public List<Vector3> vectorPath;

		public Path(List<Vector3> waypoints) {
			vectorPath = waypoints;
		}
	}
}
