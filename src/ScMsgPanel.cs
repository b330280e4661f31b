/*
 * Shows a message and then hides itself: show writes the child MsgLabel text and activates the
 * object, and Update counts showTime down and deactivates it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScMsgPanel : MonoBehaviour {

	private const float TIME = 1.5f;
	private float showTime;
	private Text label;

	// Use this for initialization
	void Start () {
	
	}

	private void loadLabel() {
		if(label == null) {
			label = transform.FindChild("MsgLabel").GetComponent<Text>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		showTime -= Time.deltaTime;
		if(showTime <= 0) {
			this.gameObject.SetActive(false);
		}
	}

	public void show(string msg) {
		loadLabel();
		label.text = msg;
		// Adds 1.5 s only when less than that remains, so 0.4 s left becomes 1.9 s while 1.6 s
		// stays unchanged.
		if(showTime < TIME) {
			showTime += TIME;
		}
		this.gameObject.SetActive(true);
	}
}
