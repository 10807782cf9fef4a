/*
 * Gates the start of a game on the player's coin count: when CheckGameCoin runs and
 * GamerAssetScript.bbqs is above zero, it asks the coin manager to consume a coin, disables the
 * colliders on this object and the exit button, shows the coin-decrease object, then after a delay
 * tells the start button to show loading. Otherwise it asks the UI manager to show an out-of-coins
 * notice. Start must run first, because it caches both components.
 */
using UnityEngine;
using System.Collections;

public class GameCoinCheckerScript : MonoBehaviour
{
    public GameObject startBtn;
    public GameObject exitBtn;

    public GameObject gameCoinManager;
    GameCoinManagerScript _gcm;

    public GameObject uiRoot;
    FrontEndUIManagerScript _fum;

    public GameObject DecreaseAGameCoin;

    public float durationOfGameCoinConsuption = 0.7f;

    // Use this for initialization
    void Start()
    {
        _gcm = gameCoinManager.GetComponent<GameCoinManagerScript>();
        _fum = uiRoot.GetComponent<FrontEndUIManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void CheckGameCoin()
    {
        if (GamerAssetScript.bbqs > 0)
        {
            _gcm.SendMessage("ConsumeACoin", SendMessageOptions.DontRequireReceiver);
            BoxCollider thisBc = gameObject.GetComponent<BoxCollider>();
            thisBc.enabled = false;
            DisableExitBtn();

            DecreaseAGameCoin.SetActive(true);

            StartCoroutine(DelayToLoadingPage());
        }
        else
        {
            _fum.SendMessage("ChangeStateToShowNoticeAboutOutOfGameCoin", SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator DelayToLoadingPage()
    {
        // Loading is signalled only after durationOfGameCoinConsuption seconds, 0.7 by default.
        yield return new WaitForSeconds(durationOfGameCoinConsuption);
        startBtn.SendMessage("ShowLoading", SendMessageOptions.DontRequireReceiver);
        yield return 0;
    }

    void DisableExitBtn()
    {
        BoxCollider exitBc = exitBtn.GetComponent<BoxCollider>();
        exitBc.enabled = false;
    }
}
