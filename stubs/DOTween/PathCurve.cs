// Stand-in for DOTween (DG.Tweening): a Catmull-Rom curve through path points, walked at an even speed. A stand-in, not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	class PathCurve {
		const int Resolution = 10;
		readonly Vector3[] points;
		readonly List<float> lengths = new List<float>();  // distance along the curve at each sample
		readonly List<float> spots = new List<float>();    // segment index + fraction at each sample

		public PathCurve(Vector3 start, Vector3[] waypoints){
			points = new Vector3[waypoints.Length + 1];
			points[0] = start;
			waypoints.CopyTo(points, 1);
			Vector3 prev = start;
			float length = 0f;
			lengths.Add(0f);
			spots.Add(0f);
			for(int s = 0; s < points.Length - 1; s++){
				for(int k = 1; k <= Resolution; k++){
					float spot = s + k / (float)Resolution;
					Vector3 p = Point(spot);
					length += (p - prev).magnitude;
					prev = p;
					lengths.Add(length);
					spots.Add(spot);
				}
			}
		}

		// t: 0 = start, 1 = last waypoint, by distance travelled.
		public Vector3 At(float t){
			float total = lengths[lengths.Count - 1];
			if(points.Length < 2 || total <= 0f) return points[points.Length - 1];
			float d = Math.Max(0f, Math.Min(1f, t)) * total;
			int i = 1;
			while(i < lengths.Count - 1 && lengths[i] < d) i++;
			float span = lengths[i] - lengths[i - 1];
			float f = span > 0f ? (d - lengths[i - 1]) / span : 0f;
			return Point(spots[i - 1] + (spots[i] - spots[i - 1]) * f);
		}

		Vector3 Point(float spot){
			int s = Math.Min((int)spot, points.Length - 2);
			float u = spot - s;
			Vector3 p1 = points[s], p2 = points[s + 1];
			Vector3 p0 = s > 0 ? points[s - 1] : p1;
			Vector3 p3 = s + 2 < points.Length ? points[s + 2] : p2;
			float u2 = u * u, u3 = u2 * u;
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
		}
	}
}
