using UnityEngine;

/// <summary>
/// LinkToFBPage has no caller here, so it runs only when invoked by name.
/// </summary>
public class FBLinkScript : MonoBehaviour
{

	//open the Facebook App and go to game page
	void LinkToFBPage()
	{	
		//community page
		Application.OpenURL("https://www.facebook.com/examplegamepage");

	}
}
