/*
 * When its object is tagged "Player", MakeObstacles spawns the obstacle prefab at that position
 * and plays the taken effect only if no "ClientCharacter" object exists. ShowTakeEffect plays the
 * effect unconditionally.
 */
using System;
using UnityEngine;


public class MakingObstaclesScript : MonoBehaviour
{
	public GameObject obstacle;

	public GameObject effect_taken;

	private void MakeObstacles()
	{
		if (base.gameObject.tag == "Player")
		{
			UnityEngine.Object.Instantiate(this.obstacle, base.transform.position, Quaternion.identity);
			if (GameObject.FindGameObjectWithTag("ClientCharacter") == null)
			{
				this.effect_taken.gameObject.SetActive(true);
				this.effect_taken.GetComponent<ParticleSystem>().Play();
			}
		}
	}

	private void ShowTakeEffect()
	{
		this.effect_taken.gameObject.SetActive(true);
		this.effect_taken.GetComponent<ParticleSystem>().Play();
	}
}
