using UnityEngine;

public class DashEffectScript : MonoBehaviour {
	public AIControlScript _acs;

	public TrailRenderer _dashEffect;
	// Use this for initialization
	void Start () {
		_dashEffect.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (_acs.dashNow) {
			if (_acs.loopMotionDash) {
				_dashEffect.enabled = true;
			}
			else {
				_dashEffect.enabled = false;
			}
		}
		else {
			_dashEffect.enabled = false;
		}
	}
}
