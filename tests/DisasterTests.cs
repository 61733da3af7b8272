using System.Linq;
using UnityEngine;
using Xunit;

public class DisasterTests {
	[Fact]
	public void TriangulatorCutsAConcavePolygonIntoClockwiseTrianglesOfItsArea() {
		// An L shape, counter-clockwise, area 3.
		Vector2[] points = { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 1), new Vector2(1, 1), new Vector2(1, 2), new Vector2(0, 2) };
		int[] indices = new Triangulator(points).Triangulate();

		Assert.Equal(12, indices.Length);
		float total = 0;
		for (int i = 0; i < indices.Length; i += 3) {
			Vector2 a = points[indices[i]], b = points[indices[i + 1]], c = points[indices[i + 2]];
			float cross = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
			Assert.True(cross < 0);
			total += -cross / 2;
			Vector2 centre = (a + b + c) / 3;
			Assert.False(centre.x > 1 && centre.y > 1);
		}
		Assert.Equal(3f, total, 3);
	}
}
