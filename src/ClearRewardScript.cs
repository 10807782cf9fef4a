using UnityEngine;


public class ClearRewardScript : MonoBehaviour {

    UILabel uiLanel;
    bool displayed = false;
	// Use this for initialization
	void Start ()
    {
        uiLanel = gameObject.GetComponent<UILabel>(); // Script Will be Attached to 'ScoreByClear'
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Runs once on the first frame after Start, since the label needs the clear gold figure
        // only once.
        if (!displayed)
        {
            DisplayReward();
            displayed = true;
        }
	}

    void DisplayReward()
    {
        GameObject gameMaster = GameObject.Find("GameMaster");
        InGameRecordScript _igr = gameMaster.GetComponent<InGameRecordScript>();

        // "N0" adds group separators with no decimals, e.g. 12345 shows as "12,345".
        uiLanel.text = "" + _igr.goldByClear.ToString("N0");
    }
}
