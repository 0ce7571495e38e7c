// Stand-in for the FingerGestures plug-in (not available here): its finger-move and swipe events,
// which the host raises from a typed mouse drag or touch swipe.
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection
    {
        Right,
        Left,
        Up,
        Down
    }

    public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);

    public delegate void SwipeEventHandler(Vector2 startPos, SwipeDirection direction, Vector2 velocity, Vector2 move);

    public static event FingerMoveEventHandler OnFingerMoveBegin;

    public static event FingerMoveEventHandler OnFingerMoveEnd;

    public static event SwipeEventHandler OnSwipe;

    public static void RaiseFingerMove(bool begin, Vector2 position)
    {
        FingerMoveEventHandler handler = begin ? OnFingerMoveBegin : OnFingerMoveEnd;
        if (handler != null)
        {
            handler(0, position);
        }
    }

    /// <summary>
    /// A swipe by the move, over the duration in seconds; its direction is the move's main axis.
    /// </summary>
    public static void RaiseSwipe(Vector2 start, Vector2 move, float duration)
    {
        SwipeDirection direction = Mathf.Abs(move.x) > Mathf.Abs(move.y)
            ? (move.x > 0f ? SwipeDirection.Right : SwipeDirection.Left)
            : (move.y > 0f ? SwipeDirection.Up : SwipeDirection.Down);
        if (OnSwipe != null)
        {
            OnSwipe(start, direction, move / duration, move);
        }
    }
}
