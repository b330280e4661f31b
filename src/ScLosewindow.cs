/*
 * Each frame a mouse press or any active touch becomes a world point that is ray-cast with zero
 * direction to find the collider under it; "restart" resets Data and queues the first scene name
 * for the "loading" scene, while "back" resets and queues "menu".
 */
using UnityEngine;

public class ScLosewindow : MonoBehaviour {

	private Vector3 touchPos;

	// Use this for initialization
	void Start () {
		touchPos = Vector3.zero;;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			touchPos = Input.mousePosition;
		} else if(Input.touchCount > 0) {
			touchPos = Input.GetTouch(0).position;
		}
		
		// Vector3.zero marks "no input", so a press exactly at the screen origin is ignored.
		if(touchPos != Vector3.zero) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(touchPos);
			Vector2 touchPos2 = new Vector2(pos.x, pos.y);
			RaycastHit2D rch = Physics2D.Raycast(touchPos2, Vector2.zero);
			if(rch.collider != null) {
				if(rch.collider.name == "restart") {
					Data.reset();
					Data.loadName = Data.scenceName[0];
					Application.LoadLevel("loading");
				} else if(rch.collider.name =="back") {
					Data.reset();
					Data.loadName = "menu";
					Application.LoadLevel("loading");
				}
			}
			touchPos = Vector3.zero;
		}
	}
}
