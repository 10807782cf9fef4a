/*
 * Passes a hit from this trigger to whatever it touches. When the tag matches, it sends the target
 * a fixed series of messages: weapon kind, an attack kind of false, damage, impulse, knockback
 * direction and the attacker's x. Unblockable hits use a different position message and end with
 * SetUnblockable. SendMessage runs each handler immediately and in this order, and a target
 * without a handler is skipped. The trigger can also switch itself off after a delay or destroy
 * itself after a hit.
 */
using UnityEngine;
using System.Collections;

public class DamageSenderForBalisticScript : MonoBehaviour {
	public bool isUnblockable;
	public bool isAI = true;
	public bool isDestroyedAtferHit;
	public bool isDisableTriggerInTime;
	public float timeToDisableTrigger;
	public float weaponDamage;
	public float impulseValue;
	public Vector3 impulseDirection;
	public Vector3 positionOfAttacker;
	public string colliderTag;
	public string weaponKind;
	
	void Start () {
	
	}

	void Update () {
		// While the flag stays set, a new coroutine starts every frame. Each one disables the
		// BoxCollider timeToDisableTrigger seconds after it began, so the first one decides when
		// the trigger goes off.
		if (isDisableTriggerInTime) {
			StartCoroutine(DiableTrigger());
		}
	}

	IEnumerator DiableTrigger() {
		// The collider is fetched before the wait, so a BoxCollider must be on this object.
		BoxCollider boxCol = gameObject.GetComponent<BoxCollider> ();
		yield return new WaitForSeconds(timeToDisableTrigger);
		boxCol.enabled = false;
	}

	void OnTriggerEnter(Collider col) {
		if (isAI) {
			// With isAI set, the ClientCharacter tag is accepted as well as colliderTag.
			if (col.gameObject.tag == colliderTag || col.gameObject.tag == "ClientCharacter") {
				if (isUnblockable) {
					col.gameObject.SendMessage("GetOpponentsWeaponKind", weaponKind, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackKind", false, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetDamage", weaponDamage, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetHitImpulse", impulseValue, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetKnockbackDirection", impulseDirection, SendMessageOptions.DontRequireReceiver);
					// Only the x of positionOfAttacker is sent.
					col.gameObject.SendMessage("GetAtteckerPositionForUnblockable", positionOfAttacker.x, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("SetUnblockable", SendMessageOptions.DontRequireReceiver);
				}
				else {
					col.gameObject.SendMessage("GetOpponentsWeaponKind", weaponKind, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackKind", false, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetDamage", weaponDamage, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetHitImpulse", impulseValue, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetKnockbackDirection", impulseDirection, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackerPosition", positionOfAttacker.x, SendMessageOptions.DontRequireReceiver);					
				}
				// Destruction happens only after a matching hit, so contact with other tags leaves
				// this object alive.
				if (isDestroyedAtferHit) {
					Destroy (gameObject);
				}
			}
		}
		else {
			// Without isAI, only colliderTag counts and ClientCharacter is ignored.
			if (col.gameObject.tag == colliderTag) {
				if (isUnblockable) {
					col.gameObject.SendMessage("GetOpponentsWeaponKind", weaponKind, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackKind", false, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetDamage", weaponDamage, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetHitImpulse", impulseValue, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetKnockbackDirection", impulseDirection, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAtteckerPositionForUnblockable", positionOfAttacker.x, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("SetUnblockable", SendMessageOptions.DontRequireReceiver);
				}
				else {
					col.gameObject.SendMessage("GetOpponentsWeaponKind", weaponKind, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackKind", false, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetDamage", weaponDamage, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetHitImpulse", impulseValue, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetKnockbackDirection", impulseDirection, SendMessageOptions.DontRequireReceiver);
					col.gameObject.SendMessage("GetAttackerPosition", positionOfAttacker.x, SendMessageOptions.DontRequireReceiver);					
				}
				if (isDestroyedAtferHit) {
					Destroy (gameObject);
				}
			}
		}
	}
}
