/*
 * Holds this object at startingPosition until an object tagged "Player" is found. After that, each
 * frame copies only that object's x position and y rotation, leaving this object's own y and z
 * position and other rotation axes unchanged.
 */
using UnityEngine;


public class MainCharacterFollowerScript : MonoBehaviour
{
	private GameObject mainCharacter;

	public Vector3 startingPosition = new Vector3(25f, 0f, 2.5f);

	private void Awake()
	{
		base.gameObject.transform.position = this.startingPosition;
	}

	private void Start()
	{
		base.gameObject.transform.position = this.startingPosition;
	}

	private void Update()
	{
		if (!this.mainCharacter)
		{
			base.transform.position = this.startingPosition;
			this.mainCharacter = GameObject.FindGameObjectWithTag("Player");
		}
		else
		{
			Vector3 position = base.transform.position;
			position.x = this.mainCharacter.transform.position.x;
			base.transform.position = position;
			Vector3 eulerAngles = base.transform.eulerAngles;
			eulerAngles.y = this.mainCharacter.transform.eulerAngles.y;
			base.transform.eulerAngles = eulerAngles;
		}
	}
}
