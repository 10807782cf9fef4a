// Stands in for NGUI's button message component that the scenes' buttons carry: a touch (OnClick)
// on the button sends its function to its target.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick () {
		target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
