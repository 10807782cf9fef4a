/*
 * Shows a loading screen. It fades in, frees memory, picks a random entry of listOfBG and, after
 * screenDuration seconds, loads the level of that name asynchronously. Each frame until the load
 * finishes, it scales the loading bar's foreground to the load progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class LoadingPageScript : MonoBehaviour
{
	public UISlider _loadingBar;

	public string[] listOfBG;

	private int chosenNumberOfBG;

	public float fadeInDuration = 0.2f;

	public float screenDuration = 0.5f;

	private void Start()
	{
		TweenAlpha.Begin(base.gameObject, this.fadeInDuration, 1.1f);
		GC.Collect();
		base.StartCoroutine(this.UnloadUnusedAssets());
	}

	private IEnumerator UnloadUnusedAssets()
	{
		Resources.UnloadUnusedAssets();
		yield return Resources.UnloadUnusedAssets();
		this.ChooseBGRandomly();
		yield return 0;
	}

	private void ChooseBGRandomly()
	{
		// Random.Range with int arguments excludes its upper bound, so any index from 0 to Length
		// - 1 can be chosen.
		this.chosenNumberOfBG = UnityEngine.Random.Range(0, this.listOfBG.Length);
		base.StartCoroutine(this.loadLevel(this.listOfBG[this.chosenNumberOfBG]));
	}

	private IEnumerator loadLevel(string nameOfBG)
	{
		yield return new WaitForSeconds(this.screenDuration);
		AsyncOperation async = Application.LoadLevelAsync(nameOfBG);
		while (!async.isDone)
		{
			this._loadingBar.gameObject.SetActive(true);
			this._loadingBar.foreground.localScale = new Vector3(async.progress, 1f, 1f);
			yield return true;
		}
		this._loadingBar.foreground.localScale = new Vector3(1f, 1f, 1f);
		yield return 0;
	}
}
