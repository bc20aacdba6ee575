// Stand-in for the EasyTouch gesture plug-in: Swipe performs one swipe (start, move, end) for the host.
using System;

public class Gesture
{
	public EasyTouch.SwipeType swipe;
}

public static class EasyTouch
{
	public enum SwipeType { Left, Right }

	public static event Action<Gesture> On_SwipeStart;
	public static event Action<Gesture> On_Swipe;
	public static event Action<Gesture> On_SwipeEnd;

	public static void Swipe(SwipeType direction)
	{
		var gesture = new Gesture { swipe = direction };
		On_SwipeStart?.Invoke(gesture);
		On_Swipe?.Invoke(gesture);
		On_SwipeEnd?.Invoke(gesture);
	}
}
