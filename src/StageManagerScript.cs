using UnityEngine;

/// <summary>
/// Chooses the checkpoint that the start button plays: the level of the stage card centred in
/// StageDraggablePanel, at most the last level reached.
/// </summary>
public class StageManagerScript : MonoBehaviour {

	/// <summary>
	/// Sent to the start button as it opens the loading page. The first card is level 0 and each
	/// next card, a collider width further on, one more.
	/// </summary>
	void ShowLoading () {
		SnappingDraggablePanelScript sdp = GameObject.Find("StageDraggablePanel").GetComponent<SnappingDraggablePanelScript>();
		int level = Mathf.RoundToInt(sdp.transform.localPosition.x * -1f / sdp.colliderWidthOfDraggablePanel);
		EncryptedPlayerPrefs.SetInt("currentLevel", Mathf.Clamp(level, 0, EncryptedPlayerPrefs.GetInt("myFinalLevel")));
		EncryptedPlayerPrefs.SetString("fromCheckPoint", "true");
	}
}
