/*
 * Each frame, raises the blockArea collider a step while the AI is blocking and lowers it a step
 * otherwise, enabling the collider only while it is up.
 */
using UnityEngine;

public class EnemyBlockControlScript : MonoBehaviour {

	public BoxCollider blockArea;

	AIControlScript _cs;
	
	// Use this for initialization
	void Start () {
		_cs = gameObject.GetComponent<AIControlScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(_cs._aiState == AIControlScript.AIState.Blocking)
		{
			MoveUpBlockArea();
		}
		else
		{
			MoveDownBlockArea();
		}
	}
	
	void MovingForDetectCollision()
	{
		// Moves the block area 20 units down in one step.
		blockArea.transform.Translate (new Vector3(0.0f, -20.0f, 0.0f));
	}
	
	void MoveUpBlockArea()
	{
		// Rises 0.1 per frame until world y reaches 0.1, so starting from -0.6 it takes about
		// seven frames.
		if(blockArea.transform.position.y < 0.1f)
		{
			blockArea.enabled = true;
			blockArea.transform.Translate (new Vector3(0.0f, 0.1f, 0.0f));
		}
		else
		{
			blockArea.transform.Translate (new Vector3(0.0f, 0.0f, 0.0f));
		}
	}
	
	void MoveDownBlockArea()
	{
		// Sinks twice as fast, 0.2 per frame; the collider is disabled only once y is at or below
		// -0.6.
		if(blockArea.transform.position.y > -0.6f)
		{
			blockArea.transform.Translate (new Vector3(0.0f, -0.2f, 0.0f));
		}
		else
		{
			blockArea.enabled = false;

			blockArea.transform.Translate (new Vector3(0.0f, 0.0f, 0.0f));
		}		
		
	}
}
