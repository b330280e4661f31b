using UnityEngine;

public class ScPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a collider on this object for OnMouseDown to fire.
	/// </summary>
	void OnMouseDown() {
		GameMananger.instance.pause(true);
		Debug.Log("pause");
	}
}
