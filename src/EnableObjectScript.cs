/*
 * Activates every object in theObject once at Start; each entry must be assigned.
 */
using UnityEngine;

public class EnableObjectScript : MonoBehaviour {

	public GameObject [] theObject;

	// Use this for initialization
	void Start () {
		for (int i = 0 ; i < theObject.Length; i ++)
		{
			theObject[i].SetActive(true);
		}
	}
}
