/*
 * Shows the hero's health bar: PlayingUIManager pushes hp and hpMax in, and Update renders them as
 * "hp/hpMax" text and a fill fraction, so 30 of 120 fills 0.25. An hp above hpMax is cut to hpMax
 * and drawn next frame. setSex shows one of two head icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBlooder:MonoBehaviour
{
	private GameObject girlIcon,boyIcon;
	private Image bar;
	private Text label;
	public int hp = 100;
	public int hpMax = 100;

	void Start ()
	{
		girlIcon=gameObject.transform.FindChild("HeadIcon_Girl").gameObject;
		boyIcon=gameObject.transform.FindChild("HeadIcon_Boy").gameObject;
		bar=gameObject.transform.FindChild("Bar").GetComponent<Image>();
		label=gameObject.transform.FindChild("BarLabel").GetComponent<Text>();
			
	}
	
	void Update ()
	{
			if (hp <= hpMax) {
					label.text = hp + "/" + hpMax;
			bar.fillAmount=(float)hp/hpMax;
			}else{
				hp=hpMax;
			}
	}
	public void setSex(Player.Sex sex){
		switch(sex){
		case Player.Sex.boy://男英雄
			girlIcon.SetActive(false);
			boyIcon.SetActive(true);
			break;
		case Player.Sex.girl://女英雄
			girlIcon.SetActive(true);
			boyIcon.SetActive(false);
			break;
		}
	}
}
