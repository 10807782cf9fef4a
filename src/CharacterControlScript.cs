using UnityEngine;
using System.Collections;

/// <summary>
/// The hero: walks along x by the joypad's moveValue, swings on the attack button, takes the hits
/// that weapons send and ends the stage's play when its health runs out.
/// </summary>
public class CharacterControlScript : MonoBehaviour {

	public enum State {
		Idle,
		Moving,
		Attacking,
		SmashAttack,
		Dead
	}

	public State _followingState;
	public float moveSpeed = 3f;
	public float swingDuration = 0.5f;

	GUIMessageTransmitterScript _gmts;
	GameObject gameMaster;
	float damage;

	void Start () {
		gameMaster = GameObject.Find("GameMaster");
		_gmts = gameMaster.GetComponent<GUIMessageTransmitterScript>();
	}

	void Update () {
		if (_followingState == State.Dead) {
			return;
		}
		float moveValue = _gmts.moveValue;
		if (moveValue != 0) {
			// Faces the way it goes: 0 degrees to the right, 180 to the left.
			transform.eulerAngles = new Vector3(0, moveValue > 0 ? 0 : 180, 0);
			transform.Translate(new Vector3(Mathf.Abs(moveValue) * moveSpeed * Time.deltaTime, 0, 0));
		}
		if (_followingState == State.Idle || _followingState == State.Moving) {
			_followingState = moveValue != 0 ? State.Moving : State.Idle;
		}
	}

	/// <summary>
	/// Sent by the attack button: one swing, then back to Idle.
	/// </summary>
	void OnAttack () {
		if (_followingState == State.Dead || _followingState == State.Attacking) {
			return;
		}
		StartCoroutine(Swing());
	}

	IEnumerator Swing () {
		_followingState = State.Attacking;
		// The swing's own start and end turn the sword effect on and off.
		gameObject.SendMessage("SwordEffectOn", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(swingDuration);
		gameObject.SendMessage("SwordEffectOff", SendMessageOptions.DontRequireReceiver);
		if (_followingState == State.Attacking) {
			_followingState = State.Idle;
		}
	}

	void GetDamage (float weaponDamage) {
		damage = weaponDamage;
	}

	void GetAttackerPosition (float x) {
		TakeHit();
	}

	void GetAtteckerPositionForUnblockable (float x) {
		TakeHit();
	}

	void TakeHit () {
		if (_followingState == State.Dead) {
			return;
		}
		gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("FloatDamageLabel", damage, SendMessageOptions.DontRequireReceiver);
		gameMaster.SendMessage("RecordNumOfBeaten", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sent every frame at 0 HP; acts once until OnSetStateToIdle revives the hero.
	/// </summary>
	void KillThis () {
		if (_followingState == State.Dead) {
			return;
		}
		_followingState = State.Dead;
		gameMaster.GetComponent<InGameProceduleScript>().gameOver = true;
		gameMaster.GetComponent<MonsterSpawnerScript>().targetDead = true;
	}

	void OnSetStateToIdle () {
		_followingState = State.Idle;
	}
}
