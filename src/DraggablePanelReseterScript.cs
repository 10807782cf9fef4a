/*
 * Resets the attached NGUI draggable panel's scroll position every time the object is enabled.
 */
using UnityEngine;

public class DraggablePanelReseterScript : MonoBehaviour {
	
	UIDraggablePanel _dp;
	
	// Use this for initialization
	void Start () {
		_dp = gameObject.GetComponent<UIDraggablePanel>();
	}

	void OnEnable()
	{
		// OnEnable can run before Start, so the panel may not be cached yet.
		if(_dp == null)
		{
			_dp = gameObject.GetComponent<UIDraggablePanel>();
		}
		_dp.ResetPosition();
	}
}
