/*
 * Each frame a mouse press or a newly begun touch is ray-cast into the 2D world; hitting
 * restartBtn resets Data and loads the "loading" scene asynchronously.
 */
using UnityEngine;

public class ScRestart : MonoBehaviour {

	private Vector3 touchPos;
		
	// Use this for initialization
	void Start () {
		touchPos = Vector3.zero;;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			touchPos = Input.mousePosition;
		} else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			touchPos = Input.GetTouch(0).position;
		}

		if(touchPos != Vector3.zero) {
			Vector3 pos = Camera.main.ScreenToWorldPoint(touchPos);
			Vector2 touchPos2 = new Vector2(pos.x, pos.y);
			touchPos = Vector3.zero;
			RaycastHit2D rch = Physics2D.Raycast(touchPos2, Vector2.zero);
			if(rch.collider != null) {
				if(rch.collider.name == "restartBtn") {
					Data.reset();
					Application.LoadLevelAsync("loading");
				}
			}
		}
	}
}
