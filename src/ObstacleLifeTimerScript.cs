/*
 * Places a slider at a fixed offset from its root object and sets the slider's value each frame to
 * the fraction of life left reported by that root's ObstacleScript.
 */
using UnityEngine;

public class ObstacleLifeTimerScript : MonoBehaviour {

	private UISlider _uiSlider;
	private ObstacleScript _os;

	public Vector3 pos;
	
	void Start () {
		_uiSlider = this.gameObject.GetComponent<UISlider>();
		_os = this.transform.root.GetComponent<ObstacleScript>();
		SetPosition();
		
	}
	
	// Update is called once per frame
	void Update () {
		AdjustBar();	
	}
	void SetPosition() {
		this.transform.position = this.transform.root.position + pos;
	}

	void AdjustBar() {
		_uiSlider.value = _os.percentOfbar;
	}
}
