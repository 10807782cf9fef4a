using UnityEngine;

/// <summary>
/// Popup states of the main page. A notice state shows its notice and replays its pop-up; Idle
/// hides the notices and the coin shop.
/// </summary>
public class FrontEndUIManagerScript : MonoBehaviour {

	public GameObject noticeAboutLackMoney;
	public GameObject noticeAboutOutOfGameCoin;
	public GameObject coinShop;

	public UIState _uiState;

	public enum UIState {
		Idle,
		ShowNoticeAboutLackMoney,
		ShowNoticeAboutOutOfGameCoin
	}

	void ChangeStateToIdle () {
		_uiState = UIState.Idle;
		noticeAboutLackMoney.SetActive(false);
		noticeAboutOutOfGameCoin.SetActive(false);
		coinShop.SetActive(false);
	}

	void ChangeStateToShowNoticeAboutLackMoney () {
		_uiState = UIState.ShowNoticeAboutLackMoney;
		ShowNotice(noticeAboutLackMoney);
	}

	void ChangeStateToShowNoticeAboutOutOfGameCoin () {
		_uiState = UIState.ShowNoticeAboutOutOfGameCoin;
		ShowNotice(noticeAboutOutOfGameCoin);
	}

	void ShowNotice (GameObject notice) {
		notice.SetActive(true);
		notice.SendMessage("InitForNextTime", SendMessageOptions.DontRequireReceiver);
	}
}
