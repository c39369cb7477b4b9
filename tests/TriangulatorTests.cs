using System.Linq;
using UnityEngine;
using Xunit;

public class TriangulatorTests
{
    static Vector2[] Points(params float[] xy)
    {
        // Pairs are read in order. A trailing odd value is dropped.
        return Enumerable.Range(0, xy.Length / 2).Select(i => new Vector2(xy[2 * i], xy[2 * i + 1])).ToArray();
    }

    [Fact]
    public void OutlinesGiveOneTriangleFewerThanTwoPerPointInEitherWinding()
    {
        Vector2[] square = Points(0, 0, 1, 0, 1, 1, 0, 1);
        Vector2[] concave = Points(0, 0, 4, 0, 4, 4, 2, 1, 0, 4);
        Assert.Equal(6, new Triangulator(square).Triangulate().Length);
        Assert.Equal(6, new Triangulator(square.Reverse().ToArray()).Triangulate().Length);
        int[] triangles = new Triangulator(concave).Triangulate();
        Assert.Equal(9, triangles.Length);
        Assert.Equal(9, new Triangulator(concave.Reverse().ToArray()).Triangulate().Length);
        // Every outline point is used by some triangle.
        Assert.Equal(Enumerable.Range(0, 5), triangles.Distinct().OrderBy(i => i));
    }

    [Fact]
    public void FewerThanThreePointsGiveNoTriangles()
    {
        Assert.Empty(new Triangulator(Points(0, 0, 1, 1)).Triangulate());
    }
}
