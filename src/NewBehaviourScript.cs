/*
 * Caches its own Transform in Start; Update does nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
		private Vector3 pos;
		private Transform m_transform;

		void Start ()
		{
				m_transform = transform;
		}

		void Update ()
		{
		}
}
