/*
 * Restores a share of max HP, clamped at max and skipped for a character at zero HP. In a
 * protecting mission, Heal sends the request to the object tagged ClientCharacter, whose
 * HealedByPrincess heals that object and the object tagged Player and plays the effects.
 */
using UnityEngine;

public class HealingByInstantItemScript : MonoBehaviour {

	private HealthForNGUIScript _hfns;
	public GameObject effect;
	public GameObject effect_healing;
	public float percentOfHealingValue = 0.25f;
	private InGameProceduleScript _igps;

	void Start () {
		_hfns = gameObject.GetComponent<HealthForNGUIScript>();
		_igps = GameObject.Find("GameMaster").GetComponent<InGameProceduleScript>();
	}
	
	void Heal(){
		if (_igps.protectingMission) {
			GameObject princess = GameObject.FindGameObjectWithTag("ClientCharacter");
			princess.gameObject.SendMessage("HealedByPrincess",SendMessageOptions.DontRequireReceiver);
			ShowHealingEffect();
		}else{
			// With maxHP 200 and the default 0.25, healingVal is 50; at 180 HP the sum 230 reaches
			// max, so HP is set to 200.
			float healingVal = _hfns.maxHP * percentOfHealingValue;
			float healedHP = _hfns.currentHP + healingVal;
			if (_hfns.currentHP > 0) {
				if (healedHP >= _hfns.maxHP) {
					_hfns.currentHP = _hfns.maxHP;
				} else {
					_hfns.currentHP += healingVal;
				}
			}
		}
	}

	void HealedByPrincess(){
		float healingVal = _hfns.maxHP * percentOfHealingValue;
		float healedHP = _hfns.currentHP + healingVal;
		
		// A character at zero HP is not revived and shows no effects.
		if (_hfns.currentHP > 0) {
			if (healedHP >= _hfns.maxHP) {
				_hfns.currentHP = _hfns.maxHP;
			} else {
				_hfns.currentHP += healingVal;
			}
			ShowTakenEffect();
			ShowHealingEffect();
		}

		// The second heal uses this component's percentage against the Player object's own max HP.
		HealthForNGUIScript princess = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthForNGUIScript>();
		float princessHealingVal = princess.maxHP * percentOfHealingValue;
		float princessHealedHP = princess.currentHP + princessHealingVal;
		
		if (princess.currentHP > 0) {
			if (princessHealedHP >= princess.maxHP) {
				princess.currentHP = princess.maxHP;
			} else {
				princess.currentHP += princessHealingVal;
			}
			GameObject.FindGameObjectWithTag("Player").SendMessage("ShowHealingEffect",SendMessageOptions.DontRequireReceiver);
		}
	}

	void ShowTakenEffect(){
		effect.gameObject.SetActive(true);
		effect.GetComponent<ParticleSystem>().Play();
	}
	
	void ShowHealingEffect(){
		effect_healing.gameObject.SetActive(true);
		effect_healing.GetComponent<ParticleSystem>().Play();
	}
}
