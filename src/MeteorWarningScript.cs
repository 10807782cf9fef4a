/*
 * GetGameObject records the given meteor and immediately spawns a copy of the warning sprite at
 * the meteor's current position; Start and Update do nothing.
 */
using System;
using UnityEngine;


public class MeteorWarningScript : MonoBehaviour
{
	public UISprite warning;

	[HideInInspector]
	public GameObject meteor;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void GetGameObject(GameObject gameObjectOfmeteor)
	{
		this.meteor = gameObjectOfmeteor;
		this.MakeWarning();
	}

	private void MakeWarning()
	{
		UnityEngine.Object.Instantiate(this.warning, this.meteor.transform.position, Quaternion.identity);
	}
}
