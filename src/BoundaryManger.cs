/*
 * Keeps gm1 and gm2 inside the visible area of an orthographic camera by testing their rendered
 * bounds every frame. When an object reaches a side, it is clamped back inside and its velocity on
 * that axis is reversed and scaled by 0.9, so each bounce keeps nine tenths of the speed. The area
 * is measured around the world origin from the size captured in Start, not around the camera's
 * current position. The horizontal and vertical tests are independent, so a corner contact
 * corrects both axes in one frame.
 */
using UnityEngine;
using System;

public class BoundaryManger : MonoBehaviour {
	public GameObject camera;
	public GameObject gm1;
	public GameObject gm2;
	private double width;
	private double height;
	// Use this for initialization
	void Start () {
		//当前场景中camera的大小
		height = camera.camera.orthographicSize;
		// Half-width equals half-height times the aspect ratio. For example, size 5 on a 1920×1080
		// screen gives about 8.89. Converting to double avoids integer division of the screen
		// sizes.
		width = (Screen.width/Convert.ToDouble(Screen.height))*height;
	}
	
	// Update is called once per frame
	void Update () {
		//待碰撞物体的中心 右边界
		if ((Math.Abs(gm1.transform.position.x - gm1.renderer.bounds.size.x/2)) >= width){
			gm1.transform.position = new Vector2(Convert.ToSingle(-width+ gm1.renderer.bounds.size.x/2) , gm1.transform.position.y); 
			// Reverses and damps the horizontal speed, so −4 becomes 3.6 while the vertical speed
			// is kept.
			gm1.rigidbody2D.velocity = new Vector2(-0.9f*gm1.rigidbody2D.velocity.x , gm1.rigidbody2D.velocity.y);
		}
		else if ((Math.Abs(gm1.transform.position.x + gm1.renderer.bounds.size.x/2)) >= width){
			gm1.transform.position = new Vector2(Convert.ToSingle(width-	gm1.renderer.bounds.size.x/2) , gm1.transform.position.y); 
			gm1.rigidbody2D.velocity = new Vector2(-0.9f*gm1.rigidbody2D.velocity.x , gm1.rigidbody2D.velocity.y);
		}
		
		// Same test on the vertical axis, with height being the camera's half-height.
		if ((Math.Abs(gm1.transform.position.y - gm1.renderer.bounds.size.y /2) )>= height){
			gm1.transform.position = new Vector2(gm1.transform.position.x,Convert.ToSingle(-height+ gm1.renderer.bounds.size.y/2));
			gm1.rigidbody2D.velocity = new Vector2(gm1.rigidbody2D.velocity.x, -0.9f*gm1.rigidbody2D.velocity.y );
		}
		else if ( (Math.Abs(gm1.transform.position.y + gm1.renderer.bounds.size.y /2)) >= height){
			gm1.transform.position = new Vector2(gm1.transform.position.x,Convert.ToSingle(height- gm1.renderer.bounds.size.y/2));
			gm1.rigidbody2D.velocity = new Vector2(gm1.rigidbody2D.velocity.x, -0.9f*gm1.rigidbody2D.velocity.y );
		}
		// gm2 goes through exactly the same four checks as gm1.
		if ((Math.Abs(gm2.transform.position.x - gm2.renderer.bounds.size.x/2) )>= width){
			gm2.transform.position = new Vector2(Convert.ToSingle(-width+ gm2.renderer.bounds.size.x/2) , gm2.transform.position.y); 
			gm2.rigidbody2D.velocity = new Vector2(-0.9f*gm2.rigidbody2D.velocity.x , gm2.rigidbody2D.velocity.y);
		}
		else if ((Math.Abs(gm2.transform.position.x + gm2.renderer.bounds.size.x/2)) >= width){
			gm2.transform.position = new Vector2(Convert.ToSingle(width-	gm2.renderer.bounds.size.x/2) , gm2.transform.position.y); 
			gm2.rigidbody2D.velocity = new Vector2(-0.9f*gm2.rigidbody2D.velocity.x , gm2.rigidbody2D.velocity.y);
		}
		
		if ((Math.Abs(gm2.transform.position.y - gm2.renderer.bounds.size.y /2))	>= height){
			gm2.transform.position = new Vector2(gm2.transform.position.x,Convert.ToSingle(-height+ gm2.renderer.bounds.size.y/2));
			gm2.rigidbody2D.velocity = new Vector2(gm2.rigidbody2D.velocity.x, -0.9f*gm2.rigidbody2D.velocity.y );
		}
		else if ( (Math.Abs(gm2.transform.position.y + gm2.renderer.bounds.size.y /2)) >= height){
			gm2.transform.position = new Vector2(gm2.transform.position.x,Convert.ToSingle(height - gm2.renderer.bounds.size.y/2));
			gm2.rigidbody2D.velocity = new Vector2(gm2.rigidbody2D.velocity.x, -0.9f*gm2.rigidbody2D.velocity.y );
		}
	}
}
