/*
 * Merges keyboard and touch input: each getter is true while its key (W, S, A, D, K, J) is held or
 * its static flag is set by the touch handlers. getJumpDown counts only K's press frame, but a set
 * Jump flag counts every frame.
 */
using UnityEngine;

public class MyInput
{
		public static bool Jump, Fire;
		public static bool Up, Down, Left, Right;

		public static bool getUp()
		{
				return Input.GetKey (KeyCode.W) || Up;
		}

		public static bool getDown()
		{
				return Input.GetKey (KeyCode.S) || Down;
		}

		public static bool getLeft()
		{
				return Input.GetKey (KeyCode.A) || Left;
		}

		public static bool getRight()
		{
				return Input.GetKey (KeyCode.D) || Right;
		}

		public static bool getJump()
		{
				return Input.GetKey (KeyCode.K) || Jump;
		}

		public static bool getJumpDown()
		{
				return Input.GetKeyDown (KeyCode.K) || Jump;
		}

		public static bool getFire()
		{
				return Input.GetKey (KeyCode.J) || Fire;
		}

}
