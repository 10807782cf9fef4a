/*
 * Fades in the score bar, then sets the score label to the stored best total score and fades it
 * in. A loop coroutine checks the state each frame and starts the matching step coroutine. Each
 * step moves the state on, so both steps run once and Idle leaves the loop doing nothing.
 */
using UnityEngine;
using System.Collections;

public class ScoreBarScript : MonoBehaviour {


	public GameObject scoreBar;
	public GameObject scoreLabel;

	public float fadeInDurationOfScoreBar;
	public float fadeInDurationOfScoreLabel;

	private UILabel _uiLabelOfScore;

	private ScoreBarState _scoreBarState;
	private enum ScoreBarState
	{
		Appear, ShowBestScore, Idle
	}
	
	// Use this for initialization
	void Start () {
		_uiLabelOfScore = scoreLabel.GetComponent<UILabel>();
		_scoreBarState = ScoreBarState.Appear;
		StartCoroutine(ScoreBarFSM());
	}
	
	IEnumerator ScoreBarFSM()
	{
		while(true)
		{
			switch(_scoreBarState)
			{
				case ScoreBarState.Appear:
					StartCoroutine(StateAppear());
					break;
				case ScoreBarState.ShowBestScore:
					StartCoroutine(ShowBestScore());
					break;
			}
			yield return 0;
		}
	}
	
	IEnumerator StateAppear()
	{
		TweenAlpha.Begin(scoreBar, fadeInDurationOfScoreBar, 1.1f);
		_scoreBarState = ScoreBarState.ShowBestScore;
		yield return 0;
	}
	
	IEnumerator ShowBestScore()
	{
		// N0 adds group separators and no decimals; e.g. 12345 shows as 12,345.
		_uiLabelOfScore.text = "" +  EncryptedPlayerPrefs.GetInt("bestScoreOfTotal").ToString("N0");
		TweenAlpha.Begin(scoreLabel, fadeInDurationOfScoreLabel, 1.1f);
		_scoreBarState = ScoreBarState.Idle;
		yield return 0;
	}
	
}
