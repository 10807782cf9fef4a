/*
 * Each time the credits open, fades the list in, scrolls it back to the start and restores its
 * clip area. Closing hides the list at once.
 */
using UnityEngine;

public class CreditsControllerScript : MonoBehaviour {
	Vector4 clippingRage = new Vector4 (0f, -43f, 470f, 385f);
	public UIDraggablePanel _dp;
	void OnEnable () {
		TweenAlpha.Begin(_dp.gameObject, 0.2f, 1.1f);
		_dp.ResetPosition ();
		_dp.GetComponent<UIPanel>().clipRange = clippingRage;
		_dp.GetComponent<UIPanel>().Refresh ();
	}

	void OnDisable() {
		TweenAlpha.Begin (_dp.gameObject, 0.0f, -0.1f);
	}
}
