/*
 * Shows the continue cost as a negative number with digit grouping, for example "-1,500", and
 * fades the panel in.
 */
using UnityEngine;

public class ContinueGUIControlScript : MonoBehaviour {
	InGameProceduleScript _igps;
	public GameObject panel;
	public UILabel CostOfContinue;
	void Start () {
		_igps = GameObject.Find ("GameMaster").GetComponent<InGameProceduleScript> ();
		CostOfContinue.text = "-" + _igps.continueCost.ToString("N0");
		TweenAlpha.Begin (panel, 0.3f, 1.1f);
	}
}
