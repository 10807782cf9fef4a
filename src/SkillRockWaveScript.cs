using UnityEngine;

/// <summary>
/// The hero's rock wave skill: Skill01Button sends one rock wave when it is ready, and restTime
/// then counts down from coolTime to zero.
/// </summary>
public class SkillRockWaveScript : MonoBehaviour {
	public float coolTime = 20f;
	public float restTime;
	public GameObject rockWave;
	public float distanceOfRockWave = 1f;

	void Update () {
		if (restTime > 0) {
			restTime -= Time.deltaTime;
		}
		if (restTime < 0) {
			restTime = 0;
		}
	}

	/// <summary>
	/// Sent by Skill01Button: the wave starts in front of the hero, facing its way.
	/// </summary>
	void FireRockWave () {
		if (restTime > 0) {
			return;
		}
		Instantiate(rockWave, transform.position + transform.rotation * new Vector3(distanceOfRockWave, 0, 0), transform.rotation);
		restTime = coolTime;
	}
}
