/*
 * One side of the arena as plain data: a line at a fixed x (side walls) or y (top and bottom). Its
 * span from begin to end is split into equal segments, one per paddle, in order. PaddleManager
 * queues ball crossings in alarms, and MovePaddle sends the paddle that owns the crossing's
 * segment toward it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Wall
{
    public List<GameObject> paddles;
    public List<Vector2[]> alarms;
    public bool isVertical;
    public Vector2 position;

    public float totalLength;
    public float begin;
    public float end;

    public float segmentLength;

    private float paddleHalfSize;

    public Wall(bool isVertical, Vector2 position, float totalLength, float begin, float end)
    {
        paddles = new List<GameObject>();
        alarms = new List<Vector2[]>();
        this.isVertical = isVertical;
        this.position = position;
        this.totalLength = totalLength;
        this.begin = begin;
        this.end = end;
        paddleHalfSize = 0.3f;
    }

    public void AddPaddle(GameObject paddle)
    {
        paddle.GetComponent<PaddleController>().isVertical = isVertical;
        paddles.Add(paddle);
        // Only the new paddle is placed, and earlier ones keep the positions they got from the
        // old, longer segments. With length 6 from -3, the first paddle sits at 0 and the second
        // at -3 + 3 + 1.5 = 1.5.
        segmentLength = totalLength / paddles.Count;

        var centre = begin + paddles.IndexOf(paddle) * segmentLength + segmentLength / 2;
        var x = isVertical ? position.x : centre;
        var y = !isVertical ? position.y : centre;
        paddle.transform.position = new Vector2(x, y);
    }

    public void MovePaddle(float coord, Vector2 alarmBallCoord)
    {
        int paddleNum = segmentNumByCoord(coord);

        // Keeps the paddle's 0.3 half-size inside its segment: for segment 0 of length 3 from -3,
        // targets are clamped to -2.7..-0.3.
        float min = begin + paddleNum * segmentLength + paddleHalfSize;
        float max = begin + (paddleNum + 1) * segmentLength - paddleHalfSize;

        paddles[paddleNum].GetComponent<PaddleController>().MoveTo(Mathf.Clamp(coord, min, max));
    }

    private int segmentNumByCoord(float coord)
    {
        for (int i = 0; i < paddles.Count; i++)
        {
            // Segments are half-open, so a coordinate at end or beyond either edge falls back to
            // segment 0.
            if (coord >= begin + segmentLength * i && coord < begin + segmentLength * (i + 1))
            {
                return i;
            }
        }
        return 0;
    }
}
