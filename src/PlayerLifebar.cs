/*
 * Draws a fixed top-left bar with OnGUI: a 10 by 1 pixel black background with a 3 pixel red part
 * over it.
 */
using UnityEngine;

public class PlayerLifebar : MonoBehaviour
{
		public Texture2D blood_red, blood_black;
		private const float _WIDTH = 10F;
		private const float _HEIGHT = 1F;

		void Start () {}

		void Update () {}

		void OnGUI ()
		{
				GUI.DrawTexture (new Rect (0, 0, _WIDTH, _HEIGHT), blood_black);
				GUI.DrawTexture (new Rect (0, 0, 3, _HEIGHT), blood_red);
		}
}
