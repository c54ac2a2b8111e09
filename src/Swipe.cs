using Lean.Touch;
using UnityEngine;

public class Swipe : MonoBehaviour
{

	public Dice dice;

	protected virtual void OnEnable()
	{
		// Hook into the events we need
		LeanTouch.OnFingerSwipe += OnFingerSwipe;
	}

	protected virtual void OnDisable()
	{
		// Unhook the events
		LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}


	public void OnFingerSwipe(LeanFinger finger)
	{
		// Store the swipe delta in a temp variable

		var swipe = finger.SwipeScreenDelta;

		// Only an upward swipe, one that is more vertical than horizontal, rolls the dice. The
		// other directions do nothing.
		if (swipe.x < -Mathf.Abs(swipe.y))
		{
		}

		if (swipe.x > Mathf.Abs(swipe.y))
		{
		}

		if (swipe.y < -Mathf.Abs(swipe.x))
		{
			
		}

		if (swipe.y > Mathf.Abs(swipe.x))
		{
			dice.OnMouseDown();
		}

	}
}
