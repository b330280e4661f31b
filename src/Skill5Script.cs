using UnityEngine;

public class Skill5Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		
	}



	/// <summary>
	/// Releases the player from the frozen state, then removes this skill object.
	/// </summary>
	public void unFrozen() {
		Data.player.unFrozen();

		Destroy(this.gameObject);
	}
}
