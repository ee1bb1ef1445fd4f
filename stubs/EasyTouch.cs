// Stand-in for EasyTouch (Hedgehog Team's touch and joystick kit): the joystick, button and touch
// events the scripts listen to, raised by the example from the user's input.
using UnityEngine;

public class MovingJoystick
{
	public Vector2 joystickAxis;
}

public class Gesture
{
	public Vector2 position;
	public bool isHoverReservedArea;
}

public class EasyJoystick : MonoBehaviour
{
	public enum JoystickAnchor { LowerLeft, LowerRight }

	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	public bool enable = true;
	public Vector2 JoystickTouch;
	public JoystickAnchor JoyAnchor = JoystickAnchor.LowerLeft;

	/// <summary>The thumb held at axis, or let go with end; a thumb at the centre is let go. An inactive or disabled joystick says nothing.</summary>
	public void Push(Vector2 axis, bool end)
	{
		if (!enable || !gameObject.activeInHierarchy) return;
		end = end || (axis.x == 0f && axis.y == 0f);
		JoystickTouch = end ? Vector2.zero : axis;
		MovingJoystick move = new MovingJoystick { joystickAxis = JoystickTouch };
		if (end && On_JoystickMoveEnd != null) On_JoystickMoveEnd(move);
		if (!end && On_JoystickMove != null) On_JoystickMove(move);
	}
}

public class EasyButton : MonoBehaviour
{
	public delegate void ButtonUpHandler(string buttonName);
	public static event ButtonUpHandler On_ButtonUp;

	public string buttonName;

	void OnClick()
	{
		if (On_ButtonUp != null) On_ButtonUp(buttonName);
	}
}

public static class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public static event TouchStartHandler On_TouchStart;

	public static void Touch(Vector2 position)
	{
		if (On_TouchStart != null) On_TouchStart(new Gesture { position = position });
	}
}
