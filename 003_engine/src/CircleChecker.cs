using UnityEngine;

/// <summary>
/// Detects a finger circling over the drag samples of DragDropHandler, from the sample startId on:
/// the path's turns are summed, and a full turn (360 degrees) is a circle, its sign the direction.
/// </summary>
public class CircleChecker
{
    public enum Result
    {
        FALSE,
        DELETE,
        CIRCLE_CLOCKWISE,
        CIRCLE_COUNTERCLOCKWISE
    }

    // A circle must close within this time from its first sample, else the checker is dropped.
    private const float MaxCircleTime = 1f;
    private const float FullTurn = 360f;

    public int startId;

    /// <summary>
    /// angle: the turn summed along the path in degrees; distance: the path length. Screen y goes
    /// up, so a clockwise circle turns by a negative angle.
    /// </summary>
    public Result Check(out float angle, out float distance)
    {
        angle = 0f;
        distance = 0f;
        var positions = DragDropHandler.Get.Positions;
        if (startId < 0 || startId >= positions.Count)
            return Result.DELETE;
        if (positions[positions.Count - 1].Time - positions[startId].Time > MaxCircleTime)
            return Result.DELETE;

        Vector2 prevDir = Vector2.zero;
        for (int i = startId + 1; i < positions.Count; i++)
        {
            Vector2 dir = positions[i].Position - positions[i - 1].Position;
            if (dir.sqrMagnitude < 0.0001f)
                continue;
            distance += dir.magnitude;
            if (prevDir != Vector2.zero)
            {
                float turn = Vector2.Angle(prevDir, dir);
                angle += (prevDir.x * dir.y - prevDir.y * dir.x) < 0 ? -turn : turn;
            }
            prevDir = dir;
        }

        if (Mathf.Abs(angle) < FullTurn)
            return Result.FALSE;
        bool clockwise = angle < 0;
        angle = Mathf.Abs(angle);
        return clockwise ? Result.CIRCLE_CLOCKWISE : Result.CIRCLE_COUNTERCLOCKWISE;
    }
}
