/*
 * Shows "Stage N", where N is the saved zero-based current level plus one. It stays visible for
 * 3.5 seconds, then fades over two seconds, and the object destroys itself when the fade ends.
 */
using UnityEngine;
using System.Collections;		// to use IEnumerator

public class LevelNumberShowerScript : MonoBehaviour 
{	
	public	GameObject	levelNumber;
	UILabel				_uiLebelLevelNumber;

	float 				DisplayDuration = 3.5f;
		
	
	void  Start ()
	{
		_uiLebelLevelNumber	=	levelNumber.GetComponent <UILabel>();
		
		TweenAlpha.Begin(levelNumber, 0, 1.1f);
		StartCoroutine(ShowLevelNumber());
	}

	IEnumerator ShowLevelNumber()
	{
		_uiLebelLevelNumber.text	=	 "Stage " + (EncryptedPlayerPrefs.GetInt("currentLevel") + 1);
		
		yield return new WaitForSeconds(DisplayDuration);
		
		float	fadeOutTime	=	2.0f;
		
		TweenAlpha.Begin(levelNumber, fadeOutTime, -0.1f);
		Destroy(this.gameObject, fadeOutTime);
	}
}
