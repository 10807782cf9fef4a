using UnityEngine;

public class DisplayLoadingPageScript : MonoBehaviour {

	public GameObject loadingScreen;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only turns the loading screen on. Nothing in this class hides it again.
	/// </summary>
	void ShowLoading()
	{
		loadingScreen.SetActive (true);
	}
}
