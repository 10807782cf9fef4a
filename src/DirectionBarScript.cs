/*
 * Turns an NGUI scroll bar into a three-way direction input. Each frame the bar's value is mapped
 * to -1, 0 or 1 and written to the GUIMessageTransmitterScript on the GameMaster object, and
 * releasing the bar snaps it back to the centre.
 */
using UnityEngine;

public class DirectionBarScript : MonoBehaviour {
	
	delegate void OnDragFnished();
	
	UIScrollBar _uiScrollBar;
	/// <summary>
	/// Holds the unsnapped -1..1 value; only the snapped one is sent.
	/// </summary>
	public float moveValue;
	float tempMaveValue;
	public float speedHeadingToCenter = 10.0f;
	GUIMessageTransmitterScript _gmts;

	
	// Use this for initialization
	void Start () {
		_uiScrollBar = gameObject.GetComponent<UIScrollBar>();
		// Releasing a drag recentres the bar, so the sent value returns to 0.
		_uiScrollBar.onDragFinished = OnDragFinished;
		_gmts = GameObject.Find ("GameMaster").GetComponent<GUIMessageTransmitterScript>();
	}
	
	// Update is called once per frame
	void Update () {

		ConvertScrollValueToMoveValue ();

	}
	
	void OnDragFinished()
	{
		HoldingValueInCenter();
	}
	
	void HoldingValueInCenter()
	{
		_uiScrollBar.value = 0.5f;
	}
	
	void ConvertScrollValueToMoveValue()
	{
		// Maps 0..1 to -1..1 with a dead zone of 0.1. For example, value 0.6 gives 0.2 and sends
		// 1, while value 0.52 gives 0.04 and sends 0.
		moveValue = (_uiScrollBar.value - 0.5f) * 2;
		if(moveValue > 0.1)
		{
			tempMaveValue = 1.0f;
		}
		else if(moveValue < -0.1)
		{
			tempMaveValue = -1.0f;
		}
		else
		{
			tempMaveValue = 0;
		}
		
		_gmts.moveValue = tempMaveValue;
	}



}
