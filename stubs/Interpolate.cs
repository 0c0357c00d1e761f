// Stand-in for the Interpolate path helper: a Catmull-Rom path through the nodes.
using System.Collections.Generic;
using UnityEngine;

public static class Interpolate
{
    /// <summary>The first node, then for each segment `slices` inner points and its end node. End
    /// tangents come from repeating the end nodes; loop joins the last node back to the first.</summary>
    public static IEnumerable<Vector3> NewCatmullRom(Vector3[] nodes, int slices, bool loop)
    {
        int n = nodes.Length, segments = loop ? n : n - 1;
        yield return nodes[0];
        for (int s = 0; s < segments; s++)
        {
            Vector3 p0 = Node(nodes, s - 1, loop), p1 = Node(nodes, s, loop), p2 = Node(nodes, s + 1, loop), p3 = Node(nodes, s + 2, loop);
            for (int i = 1; i <= slices + 1; i++)
            {
                float t = (float)i / (slices + 1), t2 = t * t, t3 = t2 * t;
                yield return 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (3 * p1 - p0 - 3 * p2 + p3) * t3);
            }
        }
    }

    static Vector3 Node(Vector3[] nodes, int i, bool loop)
    {
        int n = nodes.Length;
        return nodes[loop ? (i % n + n) % n : System.Math.Max(0, System.Math.Min(i, n - 1))];
    }
}
