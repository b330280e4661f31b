/*
 * Loading screen: Start begins an asynchronous load of the scene named by Data.loadName, and
 * Update shows its progress as a percentage with one decimal, so 0.45 shows "45.0%".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ScLoading:MonoBehaviour
{
	private int step;
	private Text label;
	private AsyncOperation ao;
	void Start(){
		label=transform.FindChild("Loading").GetComponent<Text>();
		StartCoroutine(loadScene());
	}
	void OnGUI()
	{}
	void Update()
	{
		if(ao!=null){
			label.text=(ao.progress*100).ToString("0.0")+"%";
		}
	}
	IEnumerator loadScene(){
		ao=Application.LoadLevelAsync(Data.loadName);
		yield return ao;
	}
}
