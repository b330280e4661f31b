/*
 * Parallax layer: Start eases it to x 0, y 0 over 1 to 2 seconds and itweenEnd keeps that spot as
 * its base. Each frame x is offset by depth times the player's share of runAble; with runAble -5
 * to 5 and the player at 0, the offset is half of depth.
 */
using UnityEngine;
using System.Collections;
public class ScLayer:MonoBehaviour
{
	public float depth=1;
	
	private Vector3 backOffset;
	private Vector3 backSource;
	
	private bool isItweenEnd;
	
	void Start(){
		Hashtable args=new Hashtable();
		args.Add("easeType",iTween.EaseType.easeInOutBack);
		args.Add("time",Random.Range(1f,2f));
		args.Add("x",0);
		args.Add("y",0);
		args.Add("oncomplete","itweenEnd");
		iTween.MoveTo(gameObject,args);
		
	}
	void Update(){
		if(Data.player==null){
			return;
		}
		backOffset.x=depth*(Data.player.transform.position.x+Mathf.Abs(Data.runAble.x))/Mathf.Abs(Data.runAble.x-Data.runAble.width);
		transform.position=backSource+backOffset;
	}
	void itweenEnd(){
		backSource=transform.position;
	}
}
