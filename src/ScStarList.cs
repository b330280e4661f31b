/*
 * Shows the first count star objects and hides the rest; Update clamps the stored count to
 * 0..starList.Length and reapplies it every frame.
 */
using UnityEngine;

public class ScStarList : MonoBehaviour {

	public GameObject[] starList;
	private int count;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(count < 0) {
			count = 0;
		} if(count > starList.Length) {
			count = starList.Length;
		}
		setStar(count);
	}

	public void setStar(int count) {
		// Out-of-range counts are ignored and the previous value is kept: with 3 stars, setStar(5)
		// changes nothing.
		if(count >=0 && count <= starList.Length) {
			for(int i=0; i<starList.Length; i++) {
				if(i < count) {
					starList[i].SetActive(true);
				} else {
					starList[i].SetActive(false);
				}
			}
			this.count = count;
		}
	}
}
