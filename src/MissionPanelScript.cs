/*
 * On enable, fades the panel and its draggable child in over half a second and resets the child's
 * scroll, setting local y back to 0 and restoring the stored clip range. On disable, alpha drops
 * to zero at once, and any SpringPanel on the child is disabled so leftover scrolling stops.
 */
using UnityEngine;


public class MissionPanelScript : MonoBehaviour
{
	public GameObject draggablePanel;

	private Vector4 clippingRage = new Vector4(0f, -51f, 520f, 372f);

	private void Start()
	{
	}

	private void OnEnable()
	{
		TweenAlpha.Begin(base.gameObject, 0.5f, 1.1f);
		TweenAlpha.Begin(this.draggablePanel, 0.5f, 1.1f);
		this.InitPanelPosition(this.draggablePanel);
	}

	private void OnDisable()
	{
		TweenAlpha.Begin(base.gameObject, 0f, 0f);
		TweenAlpha.Begin(this.draggablePanel, 0f, 0f);
		this.StopSpring(this.draggablePanel);
	}

	private void InitPanelPosition(GameObject draggablePanel)
	{
		Vector3 localPosition = draggablePanel.transform.localPosition;
		localPosition.y = 0f;
		draggablePanel.transform.localPosition = localPosition;
		draggablePanel.GetComponent<UIPanel>().clipRange = this.clippingRage;
		draggablePanel.GetComponent<UIPanel>().Refresh();
	}

	private void StopSpring(GameObject draggablePanel)
	{
		if (draggablePanel.GetComponent<SpringPanel>())
		{
			draggablePanel.GetComponent<SpringPanel>().enabled = false;
		}
	}
}
