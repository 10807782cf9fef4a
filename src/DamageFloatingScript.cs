/*
 * Spawns a damage label at the stored position and launches it straight up at floatingPower.
 * FloatingPosition must be called before GetDamageValue, because GetDamageValue spawns the label
 * right away at whatever position is stored.
 */
using UnityEngine;

public class DamageFloatingScript : MonoBehaviour {
	public float floatingPower;
	public float lifeTime;
	public UILabel damageLabel;
	[HideInInspector]
	public Vector3 floatingPosition;
	[HideInInspector]
	public float damageValue;

	void Start () {
	
	}

	void Update () {
	
	}

	void FloatingPosition(Vector3 position) {
		floatingPosition = position;
	}

	void GetDamageValue(float damage) {
		damageValue = damage;
		FloatDamage ();
	}

	void FloatDamage() {
		UILabel newDL = Instantiate (damageLabel, floatingPosition, Quaternion.identity) as UILabel;
		Vector3 initialVelocity = newDL.transform.localRotation * Vector3.up * floatingPower;
		newDL.rigidbody.velocity = newDL.rigidbody.velocity + initialVelocity;
	}
}
