/*
 * Shows a one-, two- or three-star rating for the cleared level, based on percentScore in the
 * GameMaster record; all stars start hidden, and DisplayRank turns exactly one on.
 */
using UnityEngine;

public class ClearRankScript : MonoBehaviour {

    InGameRecordScript inGameRecord;

    public UIPanel oneStar;
    public UIPanel twoStars;
    public UIPanel threeStars;

	// Use this for initialization
	void Start ()
    {
        oneStar.gameObject.SetActive(false);
        twoStars.gameObject.SetActive(false);
        threeStars.gameObject.SetActive(false); //Initialize as No sotrs.
        inGameRecord = GameObject.Find("GameMaster").GetComponent<InGameRecordScript>();
        
	}

    void DisplayRank()
    {
        //Display star here.
        SetNumOfStar();
    }

    void SetNumOfStar()
    {
        // Below 60 gives one star, 80 or more gives three, and 60 up to under 80, for example 75,
        // gives two.
        if (inGameRecord.percentScore < 60)
        {

            oneStar.gameObject.SetActive(true);
        }
        else if (inGameRecord.percentScore >= 80)
        {

            threeStars.gameObject.SetActive(true);
        }
        else
        {

            twoStars.gameObject.SetActive(true);
        }

    }
}
