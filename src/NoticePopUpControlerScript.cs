/*
 * Animates a notice pop-up in with tweens. The Init state snaps the main panel to 0.8 scale and
 * both the panel and the back board to zero alpha. Run then fades the back board to 0.3 and the
 * panel to full opacity over 0.3 seconds while a short scale bounce plays, and the state settles
 * at Finish. InitForNextTime resets the state to Init so that the next showing replays this
 * sequence.
 */
using UnityEngine;
using System.Collections;



public class NoticePopUpControlerScript : MonoBehaviour {

	private enum GUIState{
        Init,
        Idle,
        Run,
        Finish
    }

    public GameObject main;
    public GameObject backBoard;

    private GUIState _guiState;


    private IEnumerator PopUpFSM(){
        while(true){
            switch(_guiState){
                case GUIState.Init:
                    StartCoroutine(StateInit());
                    break;
                case GUIState.Idle :
                    StartCoroutine(StateIdle());
                    break;
                case GUIState.Run :
                    StartCoroutine(StateRun());
                    break;
                case GUIState.Finish :
                    StartCoroutine(StateFinish());
                    break;
            }
            yield return 0;
        }
    }

    private IEnumerator StateInit(){
        InitAlphaForMain();
        InitScaleForMain();
        InitAlphaForBackBoard();
        
        _guiState = GUIState.Run;
        yield return 0;
    }

    private IEnumerator StateIdle(){

        yield return 0;

    }

    private IEnumerator StateRun(){

        TweenAlphaForBackground();
        TweenAlphaForMain();
        StartCoroutine(TweenScaleForMain());
        
        
        _guiState = GUIState.Finish;

        yield return 0;
    }

    private IEnumerator StateFinish(){
        yield return 0;

    }


	// Update is called once per frame
	void Update () {

        // Each frame starts the current state's coroutine, which runs up to its first yield at
        // once. So Init turns to Run in the same call, Run turns to Finish a frame later, and the
        // entry animation starts once per reset.
        if (_guiState == GUIState.Init){
            StartCoroutine(StateInit());
        } else if (_guiState == GUIState.Run){
            StartCoroutine(StateRun());
        } else if (_guiState == GUIState.Finish){
            StartCoroutine(StateFinish());
        } 
	}


    /// <summary>
    /// Returning to Init replays the fade-and-scale entry on the next Update.
    /// </summary>
    void InitForNextTime(){

        _guiState = GUIState.Init;
    }


    /// <summary>
    /// Zero duration applies the starting values at once.
    /// </summary>
    void InitScaleForMain() {
        TweenScale.Begin(main, 0.00f, new Vector2(0.8f, 0.8f));
    }

    void InitAlphaForMain() {
        TweenAlpha.Begin(main, 0.00f, 0.0f);
    }

    void InitAlphaForBackBoard() {
        TweenAlpha.Begin(backBoard, 0.0f, 0.0f);
    }


    /// <summary>
    /// Steps the panel's scale through 0.9, 0.85, 1.0, 0.9 and 1.0 with 0.1-second tweens, waiting
    /// 0.1 seconds between them, so the final tween starts about 0.4 seconds in.
    /// </summary>
    IEnumerator TweenScaleForMain(){
        TweenScale.Begin(main, 0.1f, new Vector2(0.9f, 0.9f));
        yield return new WaitForSeconds(0.1f);

        TweenScale.Begin(main, 0.1f, new Vector2(0.85f, 0.85f));
        yield return new WaitForSeconds(0.1f);

        TweenScale.Begin(main, 0.1f, new Vector2(1.0f, 1.0f));
        yield return new WaitForSeconds(0.1f);

        TweenScale.Begin(main, 0.1f, new Vector2(0.9f, 0.9f));
        yield return new WaitForSeconds(0.1f);

        TweenScale.Begin(main, 0.1f, new Vector2(1.0f, 1.0f));
        yield return 0;
    }

    void TweenAlphaForBackground() {
        TweenAlpha.Begin(backBoard, 0.3f, 0.3f);
    }

    void TweenAlphaForMain() {
        TweenAlpha.Begin(main, 0.3f, 1.0f);
    }
}
