using UnityEngine;

/// <summary>
/// A monster: while its target lives it faces it, runs or walks up to it, and within reach attacks
/// or blocks every intervalToNextAction seconds. It takes the hits that weapons send and, when its
/// health runs out, reports its death once and goes.
/// </summary>
public class AIControlScript : MonoBehaviour {

	public enum AIState {
		Idle,
		Moving,
		Attacking,
		Blocking,
		Dead
	}

	public AIState _aiState;
	public bool twoTargets;
	public float reconnaissanceSpeed = 1f;
	public float maxSpeed = 3f;
	public float distanceToRun = 4f;
	public float reach = 1.5f;
	public float intervalToNextAction = 1f;
	public float intervalRangeOfAction = 0.5f;
	public bool dashNow;
	public bool loopMotionDash;
	public bool rotateR;
	public int score = 10;
	public float timeToDisappear = 1f;

	GameObject gameMaster;
	MonsterSpawnerScript _mss;
	float damage;
	float timeToNextAction;

	void Start () {
		gameMaster = GameObject.Find("GameMaster");
		_mss = gameMaster.GetComponent<MonsterSpawnerScript>();
	}

	void Update () {
		if (_aiState == AIState.Dead || _mss.targetDead) {
			return;
		}
		Transform target = ChooseTarget();
		if (target == null) {
			return;
		}
		float gap = target.position.x - transform.position.x;
		rotateR = gap > 0;
		transform.eulerAngles = new Vector3(0, rotateR ? 0 : 180, 0);

		if (Mathf.Abs(gap) > distanceToRun) {
			dashNow = true;
			loopMotionDash = true;
			_aiState = AIState.Moving;
			transform.Translate(new Vector3(maxSpeed * Time.deltaTime, 0, 0));
		}
		else if (Mathf.Abs(gap) > reach) {
			dashNow = false;
			loopMotionDash = false;
			_aiState = AIState.Moving;
			transform.Translate(new Vector3(reconnaissanceSpeed * Time.deltaTime, 0, 0));
		}
		else {
			dashNow = false;
			loopMotionDash = false;
			timeToNextAction -= Time.deltaTime;
			if (timeToNextAction <= 0) {
				// An attack's swing turns the sword effect on until the next action.
				gameObject.SendMessage("SwordEffectOff", SendMessageOptions.DontRequireReceiver);
				_aiState = Random.Range(0, 2) == 0 ? AIState.Attacking : AIState.Blocking;
				if (_aiState == AIState.Attacking) {
					gameObject.SendMessage("SwordEffectOn", SendMessageOptions.DontRequireReceiver);
				}
				timeToNextAction = intervalToNextAction + Random.Range(-intervalRangeOfAction, intervalRangeOfAction);
			}
		}
	}

	/// <summary>
	/// The Player, or with twoTargets the nearer of the Player and the ClientCharacter.
	/// </summary>
	Transform ChooseTarget () {
		GameObject player = GameObject.FindWithTag("Player");
		GameObject client = twoTargets ? GameObject.FindWithTag("ClientCharacter") : null;
		if (client == null) {
			return player == null ? null : player.transform;
		}
		if (player == null) {
			return client.transform;
		}
		float toPlayer = Mathf.Abs(player.transform.position.x - transform.position.x);
		float toClient = Mathf.Abs(client.transform.position.x - transform.position.x);
		return toPlayer <= toClient ? player.transform : client.transform;
	}

	void GetDamage (float weaponDamage) {
		damage = weaponDamage;
	}

	/// <summary>
	/// A blockable hit does nothing while blocking.
	/// </summary>
	void GetAttackerPosition (float x) {
		if (_aiState != AIState.Blocking) {
			TakeHit();
		}
	}

	void GetAtteckerPositionForUnblockable (float x) {
		TakeHit();
	}

	void TakeHit () {
		if (_aiState == AIState.Dead) {
			return;
		}
		gameObject.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("FloatDamageLabel", damage, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sent every frame at 0 HP; acts once.
	/// </summary>
	void KillThis () {
		if (_aiState == AIState.Dead) {
			return;
		}
		_aiState = AIState.Dead;
		dashNow = false;
		// Nothing touches a dead monster any more, and its blade hurts no one.
		collider.enabled = false;
		foreach (DamageSenderForBalisticScript weapon in GetComponentsInChildren<DamageSenderForBalisticScript>()) {
			weapon.collider.enabled = false;
		}
		gameMaster.SendMessage("DecreaseNumberOfMob", SendMessageOptions.DontRequireReceiver);
		gameMaster.SendMessage("RecordKills", SendMessageOptions.DontRequireReceiver);
		gameMaster.SendMessage("RecordScoreFormMonsterKilling", score, SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("DropProbability", SendMessageOptions.DontRequireReceiver);
		gameObject.SendMessage("SendOrderOfInstantItem", SendMessageOptions.DontRequireReceiver);
		EncryptedPlayerPrefs.SetInt("orcKillCount", EncryptedPlayerPrefs.GetInt("orcKillCount") + 1);
		// Left a moment, so that its coins, one a frame, all come out.
		Destroy(gameObject, timeToDisappear);
	}
}
