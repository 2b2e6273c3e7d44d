// Stand-in for the third-party line-drawing GUI script: records the line in the current GUI pass.
using UnityEngine;

public static class DrawLine
{
    public static void DoDrawLine(Vector2 pointA, Vector2 pointB, Color color, int width)
    {
        GUI.Line(pointA, pointB);
    }
}
