/*
 * On Space, when a line to the object named "ground" hits the groundLayer layer, pushes the body
 * up and loads "newScene"; clicking the object loads it too.
 */
using UnityEngine;
public class PlayerController:MonoBehaviour
{
	private GameObject ground;
	void Start(){
			ground = GameObject.Find ("ground");
	}
	void Update(){
				if(Input.GetKeyDown(KeyCode.Space) && Physics2D.Linecast(transform.position,ground.transform.position,1 << LayerMask.NameToLayer("groundLayer"))){
					rigidbody2D.AddForce(new Vector2(0f,200f));
					Debug.Log ("就在这里");
					Application.LoadLevel("newScene");
				}
	
			}
	
	void OnMouseDown(){
			Debug.Log ("就在这里");
			Application.LoadLevel ("newScene");
	}
	void FixedUpdate(){
		
	}
}
