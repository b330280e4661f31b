/*
 * Spins its object 2 degrees about z every frame, so speed follows frame rate.
 */
using UnityEngine;

public class RoteThisScript : MonoBehaviour
{
		void Start ()
		{
	
		}
	
		void Update ()
		{
				transform.Rotate (0, 0, 2);
		}
}
