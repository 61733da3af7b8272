using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ear clipping of a simple polygon given by its points in order, either way round. Indices point
/// into the same array; triangles are clockwise in x/y, so they face a camera looking along +z.
/// </summary>
public class Triangulator {
	private Vector2[] points;

	public Triangulator(Vector2[] points) {
		this.points = points;
	}

	public int[] Triangulate() {
		List<int> result = new List<int>();
		// Repeated points, e.g. a closed edge ending on its first point, are left out.
		List<int> v = new List<int>();
		for (int i = 0; i < points.Length; i++) {
			if (v.Count == 0 || points[i] != points[v[v.Count - 1]]) {
				v.Add(i);
			}
		}
		if (v.Count > 1 && points[v[0]] == points[v[v.Count - 1]]) {
			v.RemoveAt(v.Count - 1);
		}
		if (v.Count < 3) {
			return result.ToArray();
		}
		if (area(v) > 0) {
			v.Reverse();
		}

		while (v.Count > 3) {
			int n = v.Count;
			int ear = 0;
			for (int i = 0; i < n; i++) {
				if (isEar(v, v[(i + n - 1) % n], v[i], v[(i + 1) % n])) {
					ear = i;
					break;
				}
			}
			// With no clean ear (degenerate input) the first corner is cut, so the loop still ends.
			result.Add(v[(ear + n - 1) % n]);
			result.Add(v[ear]);
			result.Add(v[(ear + 1) % n]);
			v.RemoveAt(ear);
		}
		result.Add(v[0]);
		result.Add(v[1]);
		result.Add(v[2]);
		return result.ToArray();
	}

	/// <summary>
	/// Twice the signed area: positive when the points run counter-clockwise.
	/// </summary>
	private float area(List<int> v) {
		float a = 0;
		for (int i = 0; i < v.Count; i++) {
			a += cross(points[v[i]], points[v[(i + 1) % v.Count]]);
		}
		return a;
	}

	/// <summary>
	/// A clockwise corner that turns right and holds no other point.
	/// </summary>
	private bool isEar(List<int> v, int a, int b, int c) {
		Vector2 pa = points[a], pb = points[b], pc = points[c];
		if (cross(pb - pa, pc - pb) >= 0) {
			return false;
		}
		foreach (int k in v) {
			Vector2 p = points[k];
			if (p == pa || p == pb || p == pc) {
				continue;
			}
			if (cross(pb - pa, p - pa) <= 0 && cross(pc - pb, p - pb) <= 0 && cross(pa - pc, p - pc) <= 0) {
				return false;
			}
		}
		return true;
	}

	private static float cross(Vector2 a, Vector2 b) {
		return a.x * b.y - a.y * b.x;
	}
}
