// Stand-in for the Lean Touch input package: the swipe event, raised by the example's swipe.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 SwipeScreenDelta;
    }

    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerSwipe;

        public static void SimulateSwipe(Vector2 delta)
        {
            if (OnFingerSwipe != null) OnFingerSwipe(new LeanFinger { SwipeScreenDelta = delta });
        }
    }
}
