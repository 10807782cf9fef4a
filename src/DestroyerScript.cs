/*
 * Removes its object on a timer, or when its trigger touches an object whose tag equals objectName
 * or one tagged Terrain; terrain contact also spawns a short-lived hit effect.
 */
using UnityEngine;

public class DestroyerScript : MonoBehaviour {

	public bool autoDestroy;
	public float timerForAutoDestroy = 2.0f;
	public bool collidedObjectDestroy;
	public bool collidedTerrainDestroy;
	public string objectName;
	public GameObject groundHitEffect;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While autoDestroy is true, every frame requests destruction timerForAutoDestroy seconds
		// later.
		if(autoDestroy == true)
		{
			AutoDestroy();
		}
	
	}

	void GroundHitEffect()
	{
		Vector3 spawnPosition = transform.position;
		// The effect spawns 0.4 units above the object, is turned 90 degrees about x, scaled to
		// 0.3 and removed after 3 seconds.
		spawnPosition.y = transform.position.y + 0.4f;
		GameObject go = (GameObject)Instantiate (groundHitEffect, spawnPosition, Quaternion.identity);
		go.transform.Rotate (90, 0, 0);
		go.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		Destroy (go, 3);
	}


	void OnTriggerEnter(Collider col)
	{

		if(collidedObjectDestroy == true)
		{
			if(col.gameObject.tag == objectName)
			{
				Destroy(gameObject);
			}
		}

		if(collidedTerrainDestroy == true)
		{
			if(col.gameObject.tag == "Terrain")
			{
				GroundHitEffect();
				// Unlike a tag match, terrain contact destroys the object after one second rather
				// than at once.
				Destroy(gameObject, 1.0f);
			}
		}
	}
	
	void AutoDestroy()
	{
		Destroy(gameObject, timerForAutoDestroy);
	}


}
