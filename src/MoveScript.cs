/*
 * Moves its object by speedVector per second each frame. toTarget aims that velocity from the
 * current position toward the target with length speed; toTargetFrom first places the object at
 * from.
 */
using UnityEngine;

public class MoveScript : MonoBehaviour
{
		public float speed;
		public Transform target;
		public Vector3 speedVector;

		void Start ()
		{

		}

		void Update ()
		{
				transform.localPosition += speedVector * Time.deltaTime;
		}

		public void toTarget (Transform target)
		{
				this.target = target;
				Vector3 v = target.position;
				Vector3 v2 = v - this.transform.position;
				speedVector = v2.normalized * speed;
		}

	public void toTargetFrom(Transform target,Vector3 from){
		this.transform.position=from;
		toTarget(target);
	}
}
