/*
 * Counts an obstacle's lifetime down each frame and publishes the remaining fraction for a life
 * bar; with lifeTime 3, percentOfbar is 0.5 after 1.5 seconds.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour {

    public float lifeTime = 3f;
	private float restTime;

	public float percentOfbar;

	public GameObject lifeBar ;
	
	void Start () {
		restTime = lifeTime;

			
	}


	void Update () {
		
		CountDown();
		Destroy(this.gameObject, lifeTime);
        
	}

	void CountDown() {

		restTime -= Time.deltaTime;

		percentOfbar = restTime / lifeTime;
	}

	void DisplayBar() {
		GameObject go = (GameObject)Instantiate(lifeBar, transform.position + new Vector3(0, 1f, 0 ), Quaternion.identity);
		go.transform.parent = this.transform.root;
	}
}
