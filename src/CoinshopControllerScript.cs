/*
 * Runs the coin shop screen. Awake starts billing setup if it is needed. FixedUpdate then polls
 * until BillingManagerScript reports it is ready; after that it switches the shop's objects on and
 * off once and fills the four price labels once. The other methods start purchases by product id,
 * fade the panel, or close the shop, while OnEnable and OnDisable reset the scrolling list each
 * time the shop opens or closes.
 */
using UnityEngine;

public class CoinshopControllerScript : MonoBehaviour {
	bool isReposition;

	FrontEndUIManagerScript _fums;

	public GameObject[] objectToEnbaleOnInit;
	public GameObject[] objectToDisableOnInit;

	bool getPrice;
	bool isSetup;
	
	public UILabel _uiLabelPriceItem01;
	public UILabel _uiLabelPriceItem02;
	public UILabel _uiLabelPriceItem03;
	public UILabel _uiLabelPriceItem04;

	public UILabel _message;

	public GameObject draggablePanel;
	public GameObject shade;
	public UIGrid grid;
	public float DurationOfFadeOut;
	
	public float DurationOfFadeIn = 0.2f;

	Vector3 initalPosOfList = new Vector3 (0f, -6f, 0f);
	Vector4 clippingRage = new Vector4 (0f, -5f, 530f, 375f);

	void Awake() {
		if (!BillingManagerScript.isInited) {
			BillingManagerScript.init();
		}
	}

	void FixedUpdate() {
		if (BillingManagerScript.isInited) {
			// Each flag makes its step run only once after billing is ready.
			if (!isSetup) {
				GUIActivation ();
				isSetup = true;
			}
			if (!getPrice) {
				GetPriceOfItems();
				getPrice = true;
			}
		}
	}

	void GUIActivation() {
		foreach (GameObject ObjectOn in objectToEnbaleOnInit) {
			ObjectOn.SetActive(true);
			// The grid is laid out only once, on the first object switched on. If the list is
			// empty, no layout happens here.
			if (!isReposition) {
				grid.Reposition();
				isReposition = true;
			}
		}
		foreach (GameObject ObjectOff in objectToDisableOnInit) {
			ObjectOff.SetActive(false);
		}
	}
	
	void GetPriceOfItems() {
		// Concatenating with string.Empty turns each price into text for the label.
		_uiLabelPriceItem01.text = string.Empty + BillingManagerScript._tpt_coinItem01.price;
		_uiLabelPriceItem02.text = string.Empty + BillingManagerScript._tpt_coinItem02.price;
		_uiLabelPriceItem03.text = string.Empty + BillingManagerScript._tpt_coinItem03.price;
		_uiLabelPriceItem04.text = string.Empty + BillingManagerScript._tpt_coinItem04.price;
	}

	void AddCoinForItem01() {
		BillingManagerScript.purchase("add_coin_10000");
	}

	void AddCoinForItem02() {
		BillingManagerScript.purchase("add_coin_75000");
	}

	void AddCoinForItem03() {
		BillingManagerScript.purchase("add_coin_200000");
	}

	void AddCoinForItem04() {
		BillingManagerScript.purchase("add_coin_500000");
	}
	void OnReposition() {
		grid.Reposition();
	}
	
	void OnInitBilling() {
		if (!BillingManagerScript.isInited) {
			BillingManagerScript.init();
		}
	}

	void OnCloseIt() {
		GameObject.Find ("UI Root (2D)").SendMessage("ChangeStateToIdle", SendMessageOptions.DontRequireReceiver);
	}

	void FadeOutDraggablePanel() {
		TweenAlpha.Begin (draggablePanel, DurationOfFadeOut, 0f);
		TweenAlpha.Begin (shade, DurationOfFadeOut, 0f);
	}

	void FadeInDraggablePanel() {
		TweenAlpha.Begin (draggablePanel, DurationOfFadeIn, 1f);
		// The shade stops at 0.3 alpha, a partial dim, while the list becomes fully opaque.
		TweenAlpha.Begin (shade, DurationOfFadeIn, 0.3f);
	}

	void OnEnable() {
		// Puts the list back at its start position and clip area each time the shop is enabled.
		draggablePanel.transform.localPosition = initalPosOfList;
		draggablePanel.GetComponent<UIPanel> ().clipRange = clippingRage;
	}

	void OnDisable() {
		// Disables the SpringPanel only if one is attached, since GetComponent returns null when
		// none is.
		if (draggablePanel.GetComponent<SpringPanel>()) {
			draggablePanel.GetComponent<SpringPanel>().enabled = false;
		}
	}
}
