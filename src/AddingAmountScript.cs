using UnityEngine;

/// <summary>
/// The "+N" label that PlayerAssetsScript shows when a reward is added.
/// </summary>
public class AddingAmountScript : MonoBehaviour {

	void ShowAddingAmount (int amount) {
		GetComponent<UILabel>().text = "+" + amount.ToString("N0");
	}
}
