// Stand-in for the EasyTouch on-screen controls, not the real package: a joystick and buttons
// whose static events the example raises as a player's thumb would.
using UnityEngine;

public class MovingJoystick
{
	public string joystickName;
	public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;

	/// <summary>
	/// The stick held at axis for this frame.
	/// </summary>
	public void push(Vector2 axis)
	{
		if (On_JoystickMove != null)
			On_JoystickMove(new MovingJoystick { joystickName = name, joystickAxis = axis });
	}

	public void release()
	{
		if (On_JoystickMoveEnd != null)
			On_JoystickMoveEnd(new MovingJoystick { joystickName = name });
	}
}

public class EasyButton : MonoBehaviour
{
	public delegate void ButtonDownHandler(string buttonName);
	public delegate void ButtonUpHandler(string buttonName);
	public static event ButtonDownHandler On_ButtonDown;
	public static event ButtonUpHandler On_ButtonUp;

	public void press()
	{
		if (On_ButtonDown != null)
			On_ButtonDown(name);
	}

	public void release()
	{
		if (On_ButtonUp != null)
			On_ButtonUp(name);
	}
}
