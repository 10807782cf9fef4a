/*
 * Loads a scene picked at random from listOfBG after showing a loading screen for screenDuration
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class LoadLevelOfRandomBGScript : MonoBehaviour 
{
	public	string[]	listOfBG;
	int					chosenNumberOfBG;
	
	public	GameObject	loadingScreen	=	null;
	public	float		screenDuration	=	0.5f;
	
	// choose Background Randomly.
	void ChooseBGRandomly()
	{
		// The integer Random.Range excludes its upper bound, so the index falls between 0 and
		// Length - 1.
		chosenNumberOfBG = Random.Range(0,  listOfBG.Length);
		StartCoroutine(ShowLoading(listOfBG[chosenNumberOfBG]));
	}

	IEnumerator ShowLoading (string nameOfBG)
	{
		loadingScreen.SetActive(true);
		TweenAlpha.Begin(loadingScreen, 0.2f, 1.1f);

		yield return new WaitForSeconds(screenDuration);
		
		Application.LoadLevel(nameOfBG);		
		
		yield return 0;
	}

	void ChooseBGRandomlyForPause()
	{
		chosenNumberOfBG = Random.Range(0,  listOfBG.Length);
		
		// ShowLoading also activates and fades in the screen, so these steps run twice.
		loadingScreen.SetActive(true);
		TweenAlpha.Begin(loadingScreen, 0.2f, 1.1f);
		StartCoroutine(ShowLoading(listOfBG[chosenNumberOfBG]));
	}	
}
