/*
 * Runs the level-clear screen: it shows the clear bonus score and gold, counts down on a slider
 * and label, then fades the panel and stars and asks for the loading screen. A coroutine loop
 * keyed on _state moves from Update to TimerCount to LoadNextLevel, and each handler sets the next
 * state itself.
 */
using UnityEngine;
using System.Collections;

public class ClearMenuControlScript : MonoBehaviour
{
    public UILabel _uiLabelForBonusScore;
    public UILabel _uiLabelForBonusGold;
    public UILabel _uiLabelForDiscribe;
    public GameObject mainPanel;
    public GameObject oneStar;
    public GameObject twoStars;
    public GameObject threeStars;
    public GameObject fadeOut;

    InGameRecordScript _igr;

    // ProgressBar
    public GameObject timerSlider;
    UISlider _uiSliderForTimer;
    public float timeToGoToLoading = 0.5f; //FadeOutTime
    public float timeToGoToNextLv; //무조건 설정해줄것.
    float remainedTime;

    // fsm
    private State _state;

    private enum State
    {
        Update, // Update All
        
        TimerCount,
        LoadNextLevel
    }
     /// <summary>
     /// Every frame this starts a fresh coroutine for the current state, so each state handler runs
     /// once per frame until it changes _state; waits inside a handler do not block the loop.
     /// LoadNextLevel is started once, and the loop ends there.
     /// </summary>
     IEnumerator ClearMenuFSM()
    {
        while (true)
        {
            switch (_state)
            {
                case State.Update:
                    StartCoroutine(UpdateInfo());
                    break;

                case State.TimerCount :
                    StartCoroutine(ProgressBarTimer());
                    break;

                case State.LoadNextLevel:
                    StartCoroutine(LoadNextLevel());
                    yield break;
            }

            yield return 0;
        }
    }


    // Use this for initialization
    void Start()
    {
        
        // Start throws if the scene has no object named GameMaster.
        _igr = GameObject.Find("GameMaster").GetComponent<InGameRecordScript>();

        remainedTime = timeToGoToNextLv; //슬라이더바 여기서 초기화.
        _uiSliderForTimer = timerSlider.GetComponent<UISlider>();

        //FSM
        _state = State.Update;
        StartCoroutine(ClearMenuFSM());
    }

    private IEnumerator UpdateInfo()
    {
        // N0 adds group separators and drops decimals, so 12345 shows as + 12,345 in an English
        // culture.
        _uiLabelForBonusScore.text = "+ " + _igr.scoreByClear.ToString("N0");
        _uiLabelForBonusGold.text = "+ " + _igr.goldByClear.ToString("N0");

        // The loop starts this every frame while in Update, so the state first changes about 1.5
        // seconds after the first start.
        yield return new WaitForSeconds(1.5f);
        _state = State.TimerCount;
    }

    private IEnumerator ProgressBarTimer()
    {
        if (remainedTime >= 0)
        {
            remainedTime -= Time.deltaTime;

            // The fill runs from 1 down to 0: with timeToGoToNextLv 5 and 1.25 seconds left, it
            // reads 0.25.
            float ratioOfTimer = remainedTime / timeToGoToNextLv;
            _uiSliderForTimer.value = ratioOfTimer;

            // Truncating and adding one rounds the remaining time up, so 4.3 left shows 5 Seconds
            // and 0.4 shows 1 Second.
            if ((int)remainedTime+1 <= 1)
            {
                _uiLabelForDiscribe.text = "To the next level in  " + ((int)remainedTime + 1) + " Second.";
            }
            else
            {
                _uiLabelForDiscribe.text = "To the next level in  " + ((int)remainedTime + 1) + " Seconds.";
            }
        }
        else //타이머 끝났을때 호출
        {
            _uiLabelForDiscribe.text = "Let's go!";
            // This runs once remainedTime drops below zero; the one-second wait keeps Let's go! on
            // screen before loading.
            yield return new WaitForSeconds(1);

            _state = State.LoadNextLevel;
        }

        yield return 0;
    }

    private void DismissIt()
    {
        UIPanel oneStar_Dis = oneStar.GetComponent<UIPanel>();
        UIPanel twoStars_Dis = twoStars.GetComponent<UIPanel>();
        UIPanel threeStars_Dis = threeStars.GetComponent<UIPanel>();

        //Panel
        TweenAlpha.Begin(mainPanel, 1 , -0.1f);
        //Stars
        oneStar_Dis.alpha = 0f;
        twoStars_Dis.alpha = 0f;
        threeStars_Dis.alpha = 0f;
        //FadeOut
        TweenAlpha.Begin(fadeOut, 1f, 1.1f);

    }

    private IEnumerator LoadNextLevel()
    {
        DismissIt();
        yield return new WaitForSeconds(timeToGoToLoading);
        // Another component on this object can show the loading screen; nothing fails if none
        // handles ShowLoading.
        gameObject.SendMessage("ShowLoading", SendMessageOptions.DontRequireReceiver);
        yield return 0;
    }

    private void SetStateAsLoadNextLevel()
    {
        // Sends the loop straight to loading on its next pass, skipping any countdown left.
        _state = State.LoadNextLevel;
    }


}
