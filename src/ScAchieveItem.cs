/*
 * One achievement row: every tenth frame it takes name, progress and targets from the
 * VoAchieveItem given by setData, counts a star per target reached and refreshes the stars and
 * labels. createData packs the current values into a new VoAchieveItem.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScAchieveItem:MonoBehaviour
{
	public VoAchieveItem.Type type;
	private VoAchieveItem data;
	private ScStarList starList;
	private Text nameLabel,proLabel;
	public string name;
	private int star;//获赠数目
	public int current;
	public int[] target;
	void Start(){
		nameLabel=transform.FindChild("NameLabel").GetComponent<Text>();
		proLabel=transform.FindChild("ProLabel").GetComponent<Text>();
		starList=transform.FindChild("StarList").GetComponent<ScStarList>();
	}
	void Update(){
		if(Time.frameCount%10==0){
			if(data!=null){
				name=data.name;
				star=data.star;
				current=data.current;
				target=data.target;

			}
			// Stars are recounted here: targets {10, 50, 100} with current 60 give 2 stars and
			// "60/100"; with all reached the progress text stays as it was.
			star=0;
			for(int i=0;i<target.Length;i++){
				if(current>=target[i]){
					star++;
				}
			}
			starList.setStar(star);
			if(star>0){
				nameLabel.text=name+"("+star+")";
			}else{
				nameLabel.text=name;
			}
			if(star<target.Length){
				proLabel.text=current+"/"+target[star];
			}

		}
	}
	public void setData(VoAchieveItem data){
		this.data=data;
	}
	public VoAchieveItem createData(){
		VoAchieveItem data=new VoAchieveItem();
		data.name=name;
		data.current=current;
		data.target=target;
		data.star=star;
		return data;
	}
}
