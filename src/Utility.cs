/*
 * Tests whether two positions share an x or y coordinate within 0.1.
 */
using UnityEngine;

public static class Utility
{
    public static bool isOrthogonal(Vector3 pos1, Vector3 pos2)
    {
        return (Mathf.Abs(pos1.x - pos2.x) < 0.1f) || (Mathf.Abs(pos1.y - pos2.y) < 0.1f);
    }
}
