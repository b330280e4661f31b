/*
 * On start, tweens this object to (0, 0) over 1.5 seconds with easeInOutBack, which overshoots
 * slightly before settling.
 */
using UnityEngine;
using System.Collections;

public class WindowMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Hashtable ht = new Hashtable();
		ht.Add("easeType", iTween.EaseType.easeInOutBack);
		ht.Add("time", 1.5);
		ht.Add("x", 0);
		ht.Add("y", 0);
		
		iTween.MoveTo(this.gameObject, ht);
	}
}
