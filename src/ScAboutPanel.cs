/*
 * open shows the panel, puts the content back where Awake found it and scrolls it upward at 100
 * units per second for 8 seconds. While scrolling, the first Text found in the scene gets
 * hideIfInvisible turned off.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScAboutPanel:MonoBehaviour
{
	public Graphic scrollContent;
	private float showTime=0;
	private Text contentLabel;
	private Vector3 resetPosition;
	void Awake(){
		contentLabel=FindObjectOfType<Text>();
		resetPosition=scrollContent.transform.localPosition;
	}
	void Update(){
		if(scrollContent!=null){
			showTime-=Time.deltaTime;
			if(showTime>0){
				scrollContent.transform.Translate(0,100*Time.deltaTime,0);
			if(contentLabel.canvasRenderer.hideIfInvisible){
				contentLabel.canvasRenderer.hideIfInvisible=false;
		}
			}
		}
	}
	public void open(){
		showTime=8;
		gameObject.SetActive(true);
		scrollContent.transform.localPosition=resetPosition;
	}
}
