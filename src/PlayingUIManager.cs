/*
 * Relays player data to the child BloodBar's PlayerBlooder: setHp copies hp and hpMax, setSex
 * picks its icon. Both need Start to have run.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayingUIManager:MonoBehaviour
{
	private PlayerBlooder hpBar;
	void Start(){
		hpBar=transform.FindChild("BloodBar").GetComponent<PlayerBlooder>();

	}
	void Update(){

	}
	public void setHp(int hp,int hpMax){
			hpBar.hp=hp;
		hpBar.hpMax=hpMax;
	}
	public void setSex(Player.Sex sex){
		hpBar.setSex (sex);
	}
}
