/*
 * A trigger that, on touching an object tagged Enemy, sends it weapon kind, damage, impulse,
 * knockback direction and the current main character's x position, then deactivates itself, so it
 * hits once per activation.
 */
using UnityEngine;

public class RessurectionShockScript : MonoBehaviour {
	public float weaponDamage;
	float overallDamage;
	public float attackImpulse;
	public Vector3 impulseDirection;
	public string weaponKind;

	InGameProceduleScript _igps;

	void Start ()
	{
		// Assumes the parent holds an InGameProceduleScript, which supplies the attacker position.
		_igps = transform.parent.GetComponent<InGameProceduleScript> ();
		// Copied once here, so later changes to weaponDamage are not seen.
		overallDamage = weaponDamage;
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Enemy")
		{
			col.gameObject.SendMessage ("GetOpponentsWeaponKind", weaponKind, SendMessageOptions.DontRequireReceiver);
			col.gameObject.SendMessage ("GetDamage", overallDamage, SendMessageOptions.DontRequireReceiver);
			col.gameObject.SendMessage ("GetHitImpulse", attackImpulse, SendMessageOptions.DontRequireReceiver);
			col.gameObject.SendMessage ("GetKnockbackDirection", impulseDirection, SendMessageOptions.DontRequireReceiver);
			col.gameObject.SendMessage ("GetAttackerPosition", _igps.mainChracterPrefab[_igps.mainChracterNumber].transform.position.x, SendMessageOptions.DontRequireReceiver);
			gameObject.SetActive (false);
		}
	}
}
