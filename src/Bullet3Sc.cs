/*
 * Moves a projectile 0.1 local units per frame toward the point where the player stood when Create
 * ran. It is destroyed on arriving within 0.1 of that point, on touching a living Player (after
 * dealing 5 damage and freezing it), or three seconds after creation.
 */
using UnityEngine;

public class Bullet3Sc : MonoBehaviour {
	/// <summary>
	/// The offset below runs from the target to the bullet, so this negative factor turns each step
	/// toward the target.
	/// </summary>
	private float speed = -0.1f;
	private int dir;
	private Vector3 target;
	// Update is called once per frame
	void Update ()
	{
		Vector3 pos = transform.localPosition;
		Vector3 tar = target;
		
		float x0=pos.x-tar.x;
		float y0=pos.y-tar.y;
		//求两者之间的距离
		float d0=Mathf.Sqrt((pos.x-tar.x)*(pos.x-tar.x)+(pos.y-tar.y)*(pos.y-tar.y));
		//求单位向量
		float x1=x0*speed/d0;
		// Dividing the offset by its length gives a unit vector; times −0.1 it is a 0.1 step
		// toward the target. For example, offset (3,4) gives a step of (−0.06,−0.08).
		float y1=y0*speed/d0;
		//贴近玩家
		pos.x+=x1;
		pos.y+=y1;
		
		if(Vector3.Distance(pos,tar)<0.1f){
			Destroy(gameObject);
		}
		transform.localPosition = pos;
	}
	void OnTriggerEnter2D (Collider2D other){
		Player pl = other.GetComponent<Player>();
		if(pl && pl.hp>0){
			pl.damage(5);
			pl.frozen();
			Destroy(gameObject);
		}
		// Runs on any trigger contact, but the 3-second timer set in Create always fires before
		// this 5-second one.
		Destroy (gameObject,5);
	}
	public static Bullet3Sc Create(Vector3 pos, Vector3 angle,GameObject bullet){
		GameObject go = (GameObject)Instantiate (bullet,pos,Quaternion.Euler(angle));
		Bullet3Sc attack = go.GetComponent<Bullet3Sc>();
		// The target is captured once, so the bullet does not follow the player's later movement;
		// Data.player must be set before Create runs.
		attack.target = Data.player.transform.localPosition;
		
		Destroy (go,3);
		
		return attack;
	}
}
