using UnityEngine;

public class HPBarMakerScript : MonoBehaviour {
	
	public UISlider hpBar;
	[HideInInspector]
	public GameObject target;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Makes a bar only when a target is given; a null target is stored but nothing is made.
	/// </summary>
	void GetGameObject(GameObject transitedGameObject){
		target = transitedGameObject;
		
		if (target != null) {
			MakeHPBar();
		}
	}
	
	void MakeHPBar(){
		// Spawns the bar one unit above the target's position.
		Instantiate(hpBar, target.transform.position + new Vector3(0,1,0), Quaternion.identity);
	}
}
