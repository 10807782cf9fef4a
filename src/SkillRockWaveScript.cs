using UnityEngine;

/// <summary>
/// Cooldown of the hero's rock wave skill: restTime counts down from coolTime to zero.
/// </summary>
public class SkillRockWaveScript : MonoBehaviour {
	public float coolTime = 20f;
	public float restTime;

	void Update () {
		if (restTime > 0) {
			restTime -= Time.deltaTime;
		}
		if (restTime < 0) {
			restTime = 0;
		}
	}
}
