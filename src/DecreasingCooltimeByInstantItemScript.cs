/*
 * Cuts the remaining cooldown of the SkillRockWaveScript on the same object by a share of its full
 * cooldown. With coolTime 20 and 0.25, restTime drops by 5. It then plays the effect and tells
 * Skill01Button, found once and then reused, to show its charge effect.
 */
using UnityEngine;

public class DecreasingCooltimeByInstantItemScript : MonoBehaviour {
	SkillRockWaveScript _srws;
	public float percentOfDecreasedValue = 0.25f;
	public GameObject effect;
	GameObject Skill01Btn;

	void Start () {
		_srws = gameObject.GetComponent<SkillRockWaveScript> ();
	}

	void DecreaseCoolTime() {
		float decreasePoint = _srws.coolTime * percentOfDecreasedValue;
		_srws.restTime -= decreasePoint;
		ShowEffect ();
	}

	void ShowEffect() {
		effect.gameObject.SetActive (true);
		effect.GetComponent<ParticleSystem> ().Play ();
		if (Skill01Btn == null) {
			Skill01Btn = GameObject.Find ("Skill01Button");
		}
		Skill01Btn.SendMessage ("ShowChargeEffect", SendMessageOptions.DontRequireReceiver);
	}
}
