using UnityEngine;

/// <summary>
/// The stage card panel; ScalePanelScript reads its collider width beside its position.
/// </summary>
public class SnappingDraggablePanelScript : MonoBehaviour {
	public float colliderWidthOfDraggablePanel;
}
