/*
 * Drops a meteor onto the player. Start creates two child sound sources and sends the meteor to
 * the MeteorWarner object. The meteor then plays a launch sound once and follows the player's x
 * position until timeToDrop seconds pass, after which it is pushed straight down. Touching a
 * Terrain trigger plays the crash sound.
 */
using UnityEngine;

public class DropMeteorScript : MonoBehaviour {

	enum MeteorState
	{
		Init,
		StandBy,
	}

	Rigidbody _rigidbody;

	public GameObject cautionGUI;
	public float timeToDrop = 2.0f;
	float passedTime = 0;
	public float dropPower = 15.0f;
	public float tracingSpeed = 5.0f;
	public AudioClip meteorShootingSound;
	public AudioClip meteorCrashSound;
	AudioSource meteorShootingSource;
	AudioSource meteorCrashSource;
	Transform target;
	MeteorState _meteorState;


	
	// Use this for initialization
	void Start () {
		_rigidbody = GetComponent<Rigidbody>();
		_meteorState = MeteorState.Init;

		meteorShootingSource = CreateAudioSource (meteorShootingSound);
		meteorCrashSource = CreateAudioSource (meteorCrashSound);

		// A MeteorWarner object must exist in the scene; the meteor passes itself there as the
		// message argument.
		GameObject gm = GameObject.Find("MeteorWarner");
		gm.SendMessage("GetGameObject", gameObject, SendMessageOptions.DontRequireReceiver);

		// Needs an object tagged Player.
		target = GameObject.FindWithTag ("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {

		// Init lasts a single frame, so the launch sound plays once.
		if(_meteorState == MeteorState.Init)
		{
			ShootingSFX ();
			_meteorState = MeteorState.StandBy;
		}
		else if(_meteorState == MeteorState.StandBy)
		{
			TraceTarget();
			
			passedTime += Time.deltaTime;
			// The state stays StandBy, so after the delay ShootMeteor runs every frame and x
			// tracing continues, setting the velocity back to dropPower downward each frame.
			if(passedTime > timeToDrop)
			{
				ShootMeteor();
			}
		}

	}
	
	void TraceTarget()
	{
		Vector3 targetPos = transform.position;
		// Each frame closes a tracingSpeed * deltaTime share of the x gap: at 5 and 0.02 s, a
		// 10-unit gap shrinks by 1 unit.
		targetPos.x = Mathf.Lerp (targetPos.x, target.transform.position.x, tracingSpeed * Time.deltaTime);
		transform.position = targetPos;
	}
	
	void ShootMeteor()
	{
		_rigidbody.useGravity = true;
		Vector3 dropVector = -Vector3.up * dropPower;
		_rigidbody.velocity = dropVector;
	}
	
	AudioSource CreateAudioSource(AudioClip clip)
	{
		// The clip must be assigned; its name becomes the name of the child object that holds the
		// source.
		string soundName = clip.name;
		GameObject goSFX = new GameObject (soundName);
		goSFX.transform.parent = transform;
		goSFX.transform.localPosition = Vector3.zero;
		goSFX.transform.localRotation = Quaternion.identity;
		goSFX.AddComponent<AudioSource> ();
		goSFX.audio.clip = clip;
		goSFX.audio.rolloffMode = AudioRolloffMode.Linear;
		goSFX.audio.loop = false;
		goSFX.audio.volume = 1;
		return goSFX.audio;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "Terrain")
		{
			CrashSFX();
		}
	}
	
	void ShootingSFX()
	{
		meteorShootingSource.audio.volume = 0.5f;
		meteorShootingSource.audio.PlayOneShot (meteorShootingSound);
	}
	
	void CrashSFX()
	{
		meteorCrashSource.audio.PlayOneShot (meteorCrashSound);
	}





}
