/*
 * Cancels a pending local notification and fades the logo in. After screenDuration seconds it
 * starts loading one of two scenes asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LoadingForLogoScript : MonoBehaviour 
{
	public	string[]	nameOfPage;
	
	public	float		fadeInDuration	=	1.0f;
	public	float		screenDuration	=	2.5f;
		
	void Start()
	{	
		AndroidNotificationManager.CanselLocalNotification("Wandering Mercenary", "BBQ has charged fully! Come back and Play!");	// cancel power is full.		
		
		TweenAlpha.Begin(this.gameObject, fadeInDuration, 1.1f);
		
		// A saved "true" picks nameOfPage[1], and "false" or a missing key picks nameOfPage[0].
		// Any other saved string starts no load.
		if(EncryptedPlayerPrefs.HasKey("doNotShowAgain"))
		{
			if(EncryptedPlayerPrefs.GetString("doNotShowAgain") == "true")
			{				
				StartCoroutine(LoadLevel(nameOfPage[1]));
Debug.Log("case01_01");			
			}
			else if(EncryptedPlayerPrefs.GetString("doNotShowAgain") == "false")
			{
				StartCoroutine(LoadLevel(nameOfPage[0]));
Debug.Log("case01_02");	
			}
		}
		else
		{
			StartCoroutine(LoadLevel(nameOfPage[0]));			
Debug.Log("case02");
		}
	}
	
	IEnumerator LoadLevel(string nameOfBG)
	{
		yield return new WaitForSeconds(screenDuration);
		
		var async = Application.LoadLevelAsync(nameOfBG);
		yield return 0;
	}
}
