/*
 * Shows the saved gold total on a label, reread from encrypted prefs every frame and formatted
 * with digit grouping. It also turns on the BBQ or gold gain labels and passes them the amount
 * through ShowAddingAmount.
 */
using UnityEngine;

public class PlayerAssetsScript : MonoBehaviour {
    public int totalAmountOfGold = 0;
    public int totalAmountOfDiamond = 0;

    public GameObject goldLabel;
    public UILabel addingAmountOfBBQ;
    public UILabel addingAmountOfGold;

    private UILabel goldUILabel;
   
	// Use this for initialization
	void Start () {

        
        goldUILabel = goldLabel.GetComponent<UILabel>();
	}

    void Awake(){

    }

    void Update () {
           DisplayGold();
	}

    public void DisplayGold() {
        totalAmountOfGold = EncryptedPlayerPrefs.GetInt("totalAmountOfGold");
        // N0 shows whole units grouped by the current culture, so 1234567 appears as 1,234,567
        // under an English culture.
        goldUILabel.text = string.Empty + totalAmountOfGold.ToString("N0");
    }

    public void DisplayDiamond() {
        totalAmountOfDiamond = EncryptedPlayerPrefs.GetInt("totalAmountOfDiamond");
    }

    //OnEventHandler
    void OnAddingAmountOfBBQ(int amount){
            // DontRequireReceiver means a label with no ShowAddingAmount method raises no error;
            // the gold handler below works the same way.
            addingAmountOfBBQ.gameObject.SetActive(true);
            addingAmountOfBBQ.SendMessage("ShowAddingAmount", amount, SendMessageOptions.DontRequireReceiver);
    }
    //OnEventHandler
    void OnAddingAmountOfGold(int amount){
            addingAmountOfGold.gameObject.SetActive(true);
            addingAmountOfGold.SendMessage("ShowAddingAmount", amount, SendMessageOptions.DontRequireReceiver);
    }
}
