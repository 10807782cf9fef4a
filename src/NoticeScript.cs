using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a splash notice for screenDuration seconds, then loads the named scene.
/// </summary>
public class NoticeScript : MonoBehaviour {

	public string nameOfPage;
	public float screenDuration = 5.0f;

	void Start () {
		StartCoroutine(LoadLevel(nameOfPage));
	}
	
	private IEnumerator LoadLevel(string nameOfBG){

		yield return new WaitForSeconds(screenDuration);
        AsyncOperation async = Application.LoadLevelAsync(nameOfBG);
        yield return 0;

	}

    /// <summary>
    /// Skipping the notice saves "doNotShowAgain" as "true", stops the timed load and loads the
    /// scene without waiting.
    /// </summary>
    void OnLoadLevelImmediately(){
        EncryptedPlayerPrefs.SetString("doNotShowAgain", "true");
        StopAllCoroutines();
        StartCoroutine(LoadLevelImmediately(nameOfPage));

    }

    private IEnumerator LoadLevelImmediately(string nameOfBG){
        AsyncOperation async = Application.LoadLevelAsync(nameOfBG);
        yield return 0;

    }
}
