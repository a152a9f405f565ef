/*
 * Builds a unit hexagon mesh lying in the XZ plane, as six corner vectors, matching UVs and four
 * triangles. getVertices scales and moves the corners, and getIndices shifts the triangle indices
 * so several hexagons can share one vertex buffer, six vertices each.
 */
using UnityEngine;

public class HexagonMeshHelper
{
    /// <summary>
    /// Cosine and sine of 30 degrees, about 0.866 and 0.5, so every corner lies at distance 1 from
    /// the centre.
    /// </summary>
    private static readonly float w = Mathf.Cos(30f/360f * 2 * Mathf.PI);
    private static readonly float h = Mathf.Sin(30f/360f * 2 * Mathf.PI);

    /// <summary>
    /// Corners start at +Z and go clockwise when seen from above, which Unity treats as
    /// front-facing.
    /// </summary>
    public static readonly Vector3[] referenceVectors = new Vector3[]
    {
        Vector3.forward,
        new Vector3(w, 0, h),
        new Vector3(w, 0, -h),
        Vector3.back,
        new Vector3(-w, 0, -h),
        new Vector3(-w, 0, h),
    };

    /// <summary>
    /// Same directions as the corners but in 2D, so values range from -1 to 1 rather than 0 to 1.
    /// </summary>
    public static readonly Vector2[] referenceUvs = new Vector2[]
    {
        Vector2.up,
        new Vector3(w, h),
        new Vector3(w, -h),
        -Vector2.up,
        new Vector3(-w, -h),
        new Vector3(-w, h),
    };

    /// <summary>
    /// Two fans, one from corner 0 and one from corner 3, cover the hexagon with four triangles.
    /// </summary>
    public static readonly int[] indices = new int[]
    {
        0, 1, 2,
        0, 2, 3,
        3, 4, 5,
        3, 5, 0,
    };

    public static Vector3[] getVertices(float radius, Vector3 offset = new Vector3())
    {
        Vector3[] v = new Vector3[6];
        for (int i = 0; i < 6; i++)
        {
            v[i] = referenceVectors[i] * radius + offset;
        }
        return v;
    }

    public static int[] getIndices(int hexagonIndex)
    {
        // Example: hexagon 2 starts at vertex 12, so its first triangle becomes 12, 13, 14.
        int offset = hexagonIndex * 6;
        int[] ind = new int[HexagonMeshHelper.indices.Length];
        for (int i = 0; i < HexagonMeshHelper.indices.Length; i++)
        {
            ind[i] = HexagonMeshHelper.indices[i] + offset;
        }
        return ind;
    }



}
