/*
 * Slides this object from its start position to the camera's x over 1.5 s with iTween, waits one
 * second, then slides it to x = 20 over 1 s. When that finishes it sends "adEnd" with type to the
 * object passed to onStart. onStart first resets the position, so it can be replayed.
 */
using UnityEngine;
using System.Collections;

public class AdScript : MonoBehaviour {
	public int type;
	private Vector3 startPosition;
	private GameObject go;
	void Start () {
		startPosition = transform.position;
	}
	public void onStart(GameObject go){
		this.go = go;
		//开始移动
		transform.position = startPosition;
		Hashtable hash = new Hashtable();
		hash.Add("easeType",iTween.EaseType.easeInOutBack);
		hash.Add("time",1.5f);
		hash.Add("x",Camera.main.transform.position.x);
		hash.Add("y",0);
		hash.Add("oncomplete","onCenter");
		iTween.MoveTo(gameObject,hash);
	}
	void onCenter(){
		Invoke("toRight",1);
	}
	void toRight(){
		Hashtable hash = new Hashtable();
		hash.Add("easeType",iTween.EaseType.easeInOutBack);
		hash.Add("time",1f);
		hash.Add("x",20f);
		hash.Add("y",0);
		hash.Add("oncomplete","onEnd");
		iTween.MoveTo(gameObject,hash);
	}
	void onEnd(){
		go.SendMessage("adEnd",type);
	}
}
