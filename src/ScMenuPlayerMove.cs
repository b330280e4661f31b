/*
 * show and hide each start a one-second easeInOutBack iTween move of this object, to (-2, 0) or to
 * (15, 0).
 */
using UnityEngine;
using System.Collections;

public class ScMenuPlayerMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void show() {
		Hashtable ht = new Hashtable();
		ht.Add("easeType", iTween.EaseType.easeInOutBack);
		ht.Add("time", 1);
		ht.Add("x", -2);
		ht.Add("y", 0);

		iTween.MoveTo(this.gameObject, ht);

	}

	public void hide() {
		Hashtable ht = new Hashtable();
		ht.Add("easeType", iTween.EaseType.easeInOutBack);
		ht.Add("time", 1);
		ht.Add("x", 15);
		ht.Add("y", 0);
		
		iTween.MoveTo(this.gameObject, ht);
	}
}
