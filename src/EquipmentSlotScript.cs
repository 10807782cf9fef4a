/*
 * Runs one shop slot for a piece of equipment, showing its name, price and effect. Saved
 * preferences decide whether the slot is locked by stage progress, bought or equipped. A click
 * buys the item with saved gold if it is not yet owned, and otherwise equips it. Equipping saves
 * the slot's number under kindOfEquipment and tells the equipment manager to unequip the rest.
 * Each ProcessAbout method recomputes one state and updates the button sprites, labels and content
 * objects to match.
 */
using UnityEngine;

public class EquipmentSlotScript : MonoBehaviour {

	public int epuipmentNum;
	public string kindOfEquipment;
	public string name;
	public int price;
	public string functionText;
	public int functionValue;
	public string functionUnit;
	public int stageNumOfPurchaseCondition;

	public GameObject uiMaster;
	public GameObject equipmentManager;
	public UILabel _labelOfName;
	public UISprite _spriteOfSlot;
	
	public GameObject locked;
	public GameObject labelOfEquiped;
	public UILabel _labelOfUnlockCondition;
	
	public UIImageButton _btnOfBuy;
	public UISprite _striteOfBtn;
	
	public GameObject contentOfPurchase;
	public UILabel _priceOfthisEquipment;
	public UILabel _damageOfthisEquipment;
	
	public GameObject contentOfEquip;
	
	bool isLocked;
	bool isPurchased;
	/// <summary>
	/// Set by EquipmentManagerScript at Start. Once a number is saved under kindOfEquipment,
	/// ProcessAboutEquip replaces it with whether that number matches this slot.
	/// </summary>
	public bool isEquiped;
	
	public bool isGivenItem; // if hard coding when available give this equipment.
	
	public AudioClip soundClipBuy;
	public AudioClip equipSound;
	UIPlaySound _uiPlaySound;
	
	/// <summary>
	/// Preference key for this slot's purchase; for example, kind Shield and number 7 give
	/// Shield007PurchaseState.
	/// </summary>
	string thisEpuipmentPurchaseState;
	
	
	// Use this for initialization
	void Start () {
	
		thisEpuipmentPurchaseState = kindOfEquipment + epuipmentNum.ToString("000") + "PurchaseState";
		
		if(isGivenItem == true){			// 특정 아이템인 경우 기본적으로 갖고 있음으로 처리
			isPurchased = true;
		}else{
			isPurchased = false;
		}
		
			_labelOfName.text = name;
			// N0 adds group separators, so 1500 shows as 1,500 in an English culture.
			_priceOfthisEquipment.text = "" + price.ToString("N0"); // 00 Gold
			_damageOfthisEquipment.text = functionText + functionValue.ToString("N0") + functionUnit;	

			_uiPlaySound = _btnOfBuy.gameObject.GetComponent<UIPlaySound>();

			// Lock runs before the purchase state is read, so at that point isPurchased is true
			// only for given items.
			ProcessAboutLock();
			ProcessAboutPurchase();
			ProcessAboutEquip();
	}


	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnBtnClick()
	{
		if(isPurchased == false)	// Buy
		{
			BuyIt();
		}else{	// Equip
			EquipIt();
		}
	}
	
	void BuyIt()
	{
		// Gold is read once for the check and again for the new total; with 1000 gold and a price
		// of 300, 700 is saved.
		if(price <= EncryptedPlayerPrefs.GetInt("totalAmountOfGold"))
		{
			int newTotalAmountOfWalnut = EncryptedPlayerPrefs.GetInt ("totalAmountOfGold") - price;	// Decrease Gold Amount
			EncryptedPlayerPrefs.SetInt ("totalAmountOfGold", newTotalAmountOfWalnut);
			EncryptedPlayerPrefs.SetString (thisEpuipmentPurchaseState, "purchased");
			isPurchased = true;
			ProcessAboutPurchase();
			// A purchase equips the item at once.
			EquipIt();
			
			// Only the first purchase ever sets the flag and notifies the AnchorOfMission object.
			if(!EncryptedPlayerPrefs.HasKey ("anyEquipmentPurchased"))
			{
				EncryptedPlayerPrefs.SetString ("anyEquipmentPurchased", "true");
				GameObject go = GameObject.Find("AnchorOfMission");
				go.SendMessage("OnGetNumOfAccomplishment", SendMessageOptions.DontRequireReceiver);
				
			}
			
			
			// Requires an AudioSource on this object.
			audio.PlayOneShot(soundClipBuy);
		}
		else{
			uiMaster.SendMessage ("ChangeStateToShowNoticeAboutLackMoney", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void EquipIt()
	{
		isEquiped = true;
		EncryptedPlayerPrefs.SetInt(kindOfEquipment, epuipmentNum);
		ProcessAboutEquip();
		// The manager unequips every other slot, and each of them re-reads the saved number.
		equipmentManager.SendMessage ("OnGetNumOfEquipedEquipment", epuipmentNum, SendMessageOptions.DontRequireReceiver);
	}
	
	public void UnequipIt()
	{
		isEquiped = false;
		ProcessAboutEquip();
	}
	
	void ProcessAboutLock()
	{
		// Unlocked when the required stage is at most one past the saved final level: with
		// myFinalLevel 3, stages up to 4 are open. An item already bought also stays unlocked.
		if(stageNumOfPurchaseCondition <= EncryptedPlayerPrefs.GetInt("myFinalLevel") + 1)
		{
			isLocked = false;
		}
		else
		{
			if(isPurchased == false)
			{
				isLocked = true;
			}
			else{
				isLocked = false; 
			}
		}
		
		if(isLocked == true)
		{	
			_btnOfBuy.gameObject.SetActive(false);
			locked.SetActive(true);
			_labelOfUnlockCondition.text = "Stage " + stageNumOfPurchaseCondition;
		}
		else
		{	
			_btnOfBuy.gameObject.SetActive(true);
			locked.SetActive(false);
		}
	}
	
	
	void ProcessAboutPurchase()
	{
		if(isGivenItem == true)
		{
			isPurchased =true;
		}
		else
		{
			if(EncryptedPlayerPrefs.GetString (thisEpuipmentPurchaseState) == "purchased")
			{
				isPurchased = true;
			}
			else
			{
				isPurchased = false;
			}
		}
		
		// Bought items show the equip content and switch the button's click sound to equipSound.
		if(isPurchased == true)
		{
			_striteOfBtn.spriteName = "Button08";
			_btnOfBuy.normalSprite = "Button08";
			_btnOfBuy.hoverSprite = "Button08";
			_btnOfBuy.pressedSprite = "Button08";

			contentOfPurchase.SetActive(false);
			contentOfEquip.SetActive(true);
			_uiPlaySound.audioClip = equipSound;
		}
		else
		{
			_striteOfBtn.spriteName = "btn06";
			_btnOfBuy.normalSprite = "btn06";
			_btnOfBuy.hoverSprite = "btn06";
			_btnOfBuy.pressedSprite = "btn06";

			contentOfPurchase.SetActive(true);
			contentOfEquip.SetActive(false);
			
		}
	}
	
	void ProcessAboutEquip()
	{
		
		if(EncryptedPlayerPrefs.HasKey(kindOfEquipment))
		{
			if(EncryptedPlayerPrefs.GetInt(kindOfEquipment) == epuipmentNum)
			{
				isEquiped = true;
			}
			else
			{
				isEquiped = false;
			}
		}
		
		if(isEquiped==true)
		{
			// The equipped slot is highlighted and its button disabled, so it cannot be bought or
			// equipped again.
			_spriteOfSlot.spriteName = "ItemSlot_selected";
			_striteOfBtn.spriteName = "btn06_disabled";
			_btnOfBuy.isEnabled = false;
			contentOfEquip.SetActive(false);
			labelOfEquiped.SetActive(true);
		}
		else
		{	
			_spriteOfSlot.spriteName = "ItemSlot_normal";
			_btnOfBuy.isEnabled = true;
			
			// Only a bought, unequipped item shows the equip content.
			if(isPurchased ==true)
			{
				contentOfEquip.SetActive(true);
				_striteOfBtn.spriteName = "Button08";
			}
			else{
				_striteOfBtn.spriteName = "btn06";
			}
			
			labelOfEquiped.SetActive(false);
		}
	}

}
