/*
 * Keeps a health slider floating over its target, hidden until the target's HP drops below full.
 * When the target dies, the slider is removed or hidden.
 */
using UnityEngine;

public class HPBarScript : MonoBehaviour {
	
	private UISlider uiSlider;
	private UIPanel uiPanel;
	private HPBarMakerScript hpBarMakerScrt;
	private HealthForNGUIScript health;
	public Vector3 hpBarPos;
	
	[HideInInspector]
	public GameObject target;
	private Vector3 targetPos;
	
	// Use this for initialization
	void Start () {
		uiSlider = gameObject.GetComponent<UISlider>();
		uiPanel = gameObject.GetComponent<UIPanel>();
		// The target is read here, so whoever creates the bar must assign it before the bar's
		// first frame.
		health = target.GetComponent<HealthForNGUIScript>();
		uiPanel.alpha = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (health.currentHP <= 0) {
			// A dead enemy loses its bar for good; for other characters the bar is only hidden.
			if (target.tag == "Enemy") {
				Destroy(this.gameObject);
			}else{
				if (uiPanel.alpha != 0) {
					uiPanel.alpha = 0;
				}
			}
		}else{
			if (health.percentOfHPBar < 1f && uiPanel.alpha <= 0){
				uiPanel.alpha = 1;
			}
			TraceTarget();
			ShowHPGuage();
		}
		
	}
	
	void TraceTarget(){
		transform.position = target.transform.position + hpBarPos;
	}
	
	/// <summary>
	/// Lets the first drop below full HP force the panel visible only once.
	/// </summary>
	bool isShown;
	void ShowHPGuage(){
		if (health.percentOfHPBar < 1f && !isShown){
			uiPanel.alpha = 1;
			isShown = true;
		}
		
		if (health.percentOfHPBar <= 0) {
			Destroy (this.gameObject);
		}else{
			uiSlider.value = health.percentOfHPBar;	
		}
	}
	
	void OnDestroy(){
		target = null;
		Destroy(gameObject);
		Destroy(this);
	}
}
