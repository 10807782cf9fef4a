/*
 * Drives a dropped coin. The coin falls under extra gravity and bounces off terrain a few times
 * with shrinking strength. After the top of its arc, once it comes within snapDistance of the
 * object tagged CoinCatcher plus offSet, it is pulled toward that point. Touching the Player
 * credits amountOfGold to the GameMaster and to the saved total, then removes the coin.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	Rigidbody _rigidbody;
	public float snapDistance = 0.5f;
	public float snapForce = 3.0f;
	public float powerOfBounce = 3.0f;
	Transform target;
	bool allowToSnap;
	public Vector3 offSet;
	public int maxBounceCount = 3;
	public int amountOfGold;
	int bounceCount;
	bool peakedHighest;
	
	//SFXS
	public AudioClip coinBounceSound;
	AudioSource coinBounceSource;
	// Use this for initialization

	void Start () {
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		var Catcher = GameObject.FindWithTag("CoinCatcher");
		target = Catcher.GetComponent<Transform> ();
		coinBounceSource = CreateAudioSource (coinBounceSound);
	}
	
	// Update is called once per frame
	void Update () {
		// peakedHighest latches once vertical speed is zero or downward, so the pull never starts
		// while the coin is still rising.
		if (!peakedHighest) {
			PeakHighest ();
		}
		else {
			SnapToTarget();
		}
		Destroy (gameObject, 10f);
	}
	void FixedUpdate() {
		// The force is scaled by mass, so this adds 1.4 times gravity as acceleration whatever the
		// coin's mass.
		_rigidbody.AddForce (Physics.gravity * 1.4f * _rigidbody.mass);
	}

	void PeakHighest() {
		if (_rigidbody.velocity.y <= 0) {
			peakedHighest = true;
		}
	}

	void Bounce() {
		bounceCount++;
		CoinBounceSFX ();
		Vector3 powerOfJump = transform.rotation * Vector3.up * powerOfBounce;
		_rigidbody.velocity = _rigidbody.velocity + powerOfJump;
		// Each bounce keeps 65% of the previous one: with the defaults the pushes are 3, then
		// 1.95, then about 1.27.
		powerOfBounce = powerOfBounce * 0.65f;
	}

	void SnapToTarget() {
		float distanceToTarget = Vector3.Distance (transform.position, target.position + offSet);
		// Once the coin is within snapDistance, allowToSnap latches and the pull is added every
		// frame, so velocity builds up. At 0.4 units away with snapForce 3, each frame adds 1.2.
		if (allowToSnap) {
			Vector3 distance = (target.position + offSet - transform.position) * snapForce;
			_rigidbody.velocity = _rigidbody.velocity + distance;
		}
		else {
			if (distanceToTarget <= snapDistance) {
				allowToSnap = true;
			}
		}
	}

	AudioSource CreateAudioSource( AudioClip clip ) {
		// The clip must be set, because its name is used to name the child object.
		string name = clip.name;
		//instantiate an object, set it as a child of Object
		GameObject go = new GameObject (name);
		go.transform.parent = transform;
		//center it locally
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;        
		//add the audio source
		go.AddComponent<AudioSource>();
		go.audio.clip = clip;               
		go.audio.rolloffMode = AudioRolloffMode.Linear;        
		go.audio.loop = false;
		go.audio.volume = 0.5f;
		return go.audio;
	}

	void CoinBounceSFX() {
		if (coinBounceSource.enabled) {
			coinBounceSource.audio.PlayOneShot(coinBounceSound);			
		}
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Player") {
			var GM = GameObject.Find ("GameMaster");
			GM.SendMessage("RecordGoldFromMob", amountOfGold, SendMessageOptions.DontRequireReceiver);
			// Saves the stored total plus this coin's value.
			EncryptedPlayerPrefs.SetInt("totalAmountOfGold", EncryptedPlayerPrefs.GetInt("totalAmountOfGold") + amountOfGold);
			Destroy(gameObject);
		}
		if (col.gameObject.tag == "Terrain") {
			// A coin bounces up to maxBounceCount times.
			if (bounceCount < maxBounceCount) {
				Bounce();
			}
		}
	}

	void OnDestroy() {
		coinBounceSound = null;
		_rigidbody = null;
		Destroy(gameObject.rigidbody);
		Destroy(gameObject.collider);
		Destroy(gameObject.animation);
		Destroy(gameObject);
		Destroy(this);
	}
}
