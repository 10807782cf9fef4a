/*
 * Runs one stat-upgrade slot. Start loads its per-character level from EncryptedPlayerPrefs, fills
 * its labels, writes the current bonus under a shared key and sets the purchase button.
 * PurchaseOrUpgradeItem checks gold, deducts it through GamerAssetScript, saves the raised level,
 * and sends messages for the level-up effect and mission progress. It then reruns the same three
 * update steps in the same order as Start. A level counts as full at maxLV here, so levels run
 * from 0 to maxLV and itemCost is indexed from 0 to maxLV - 1.
 */
using UnityEngine;

public class ItemSlotScript : MonoBehaviour
{
	public	enum KindOfItem
	{
		WeaponUpgrade,
		HPUpgrade,
		StaminaUpgrade,
		MovingBlockSpeedUpgrade,
		Skill01Upgrade,
	}

	public	UISprite			_spriteOfItemImage;
	public	UILabel				_labelOfItemName;
	public	UILabel				_labelOfItemLV;
	public	UILabel				_labelOfItemExplanation;
	public	UILabel				_labelOfItemCost;
	public	UIImageButton		_btnOfPurchase;	 
	public	UILabel				_labelOfBtnName;

	public	float 				basicValue;
	public	float 				itemBonus;
	public	float 				finalValue;
	
	public	bool				enableAfterBuying;			
	public	int				 	itemNumber;
	public	string				itemName;
	public	int					itemLevel;
	public	string				unitOfItemQty;
	public	string				explanationText;
	public	string				btnText;
	public	string				btnTextWhenMax;
	
	public	int[]				itemCost;
	public	int					maxLV;
						
			GameObject			uiMaster;
			GameObject			PanelOfItemShop;
	public	KindOfItem			_kindOfItem;
	[HideInInspector] public bool		fullUpgrade;
	
	
	void Start ()
	{
		string keyName	=	EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
						+	itemNumber.ToString("00") + "Level";
		
		itemLevel	=	EncryptedPlayerPrefs.GetInt(keyName);

		// Both objects are found by name once, and purchases send messages through them, so they
		// must exist when Start runs.
		uiMaster	=	GameObject.Find("UI Root (2D)");				
		PanelOfItemShop	=	GameObject.Find("PanelOfItemShop");
		
		_labelOfItemName.text	=	"" + itemName;
		UpdateItemInfo();
		UpdateItemValue();
		BtnStateChecker();
	}

	void UpdateItemInfo ()
	{
		if(itemLevel > 0)
		{		
			// Level 3 with five costs shows "3/5"; level 0 leaves the label blank.
			_labelOfItemLV.text	=	"" + itemLevel.ToString("N0") + "/" + itemCost.Length;
		}
		else
		{
			_labelOfItemLV.text	=	"";
		}

		// At maxLV there is no next price, so itemCost is not indexed.
		if(itemLevel >= maxLV)
		{
			_labelOfItemCost.text	=	"-";
		}
		else
		{
			_labelOfItemCost.text	=	"" + itemCost[itemLevel].ToString("N0");
		}

		
		if(_kindOfItem == KindOfItem.WeaponUpgrade)
		{			
			// Shows the current and the next bonus; at full level BtnStateChecker replaces this
			// text afterwards.
			_labelOfItemExplanation.text	=	explanationText 
											+ " +" + FunctionOfWeapon(itemLevel) + "% > +" + FunctionOfWeapon(itemLevel + 1) + "%";
		}
		else if(_kindOfItem == KindOfItem.HPUpgrade)
		{
			_labelOfItemExplanation.text	=	explanationText 
											+ " +" + FunctionOfHP(itemLevel) + "% > +" + FunctionOfHP(itemLevel + 1) + "%";
		}
		else if(_kindOfItem == KindOfItem.StaminaUpgrade)
		{
			_labelOfItemExplanation.text	=	explanationText 
											+ " +" + FunctionOfStamina(itemLevel) + "% > +" + FunctionOfStamina(itemLevel + 1) + "%";
		}
		else if(_kindOfItem == KindOfItem.MovingBlockSpeedUpgrade)
		{
			_labelOfItemExplanation.text	=	explanationText 
											+ " +" + FunctionOfMovingBlock(itemLevel) + "% > +" + FunctionOfMovingBlock(itemLevel + 1) + "%";
		}
		else if(_kindOfItem == KindOfItem.Skill01Upgrade)
		{
			_labelOfItemExplanation.text	=	explanationText 
											+ " +" + FunctionOfSkill01(itemLevel) + "% > +" + FunctionOfSkill01(itemLevel + 1) + "%";
		}
		else
		{			
			Debug.Log("Undefined Item from UpdateItemInfo()");
		}

	}

	float FunctionOfWeapon (int lv)
	{		
		// All five formulas are the same: basicValue 5, itemBonus 2 and level 3 give 30, and level
		// 0 always gives 0.
		finalValue	=	basicValue * (lv * itemBonus);		
		return finalValue;
	}

	float FunctionOfHP (int lv)
	{		
		finalValue	=	basicValue * (lv * itemBonus);		
		return finalValue;
	}

	float FunctionOfStamina (int lv)
	{
		finalValue	=	basicValue * (lv * itemBonus);		
		return finalValue;
	}

	float FunctionOfMovingBlock (int lv)
	{
		finalValue	=	basicValue * (lv * itemBonus);		
		return finalValue;
	}

	float FunctionOfSkill01 (int lv)
	{
		finalValue	=	basicValue * (lv * itemBonus);		
		return finalValue;
	}


	void UpdateItemValue()
	{
		// Each kind writes its bonus under its own key with no character number; Skill01Upgrade
		// writes none.
		if(_kindOfItem == KindOfItem.WeaponUpgrade)
		{		
			string keyName	=	"currentWeaponBonus";				
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfWeapon(itemLevel));
		}
		else if(_kindOfItem == KindOfItem.HPUpgrade)
		{
			string keyName	=	"currentHPBonus";				
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfHP(itemLevel));			
		}
		else if(_kindOfItem == KindOfItem.StaminaUpgrade)
		{
			string keyName	=	"currentStaminaBonus";				
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfStamina(itemLevel));		
		}
		else if(_kindOfItem == KindOfItem.MovingBlockSpeedUpgrade)
		{
			string keyName	=	"currentMovingBlockBonus";				
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfMovingBlock(itemLevel));		
		}
		else if(_kindOfItem == KindOfItem.Skill01Upgrade)
		{
		}
		else
		{			
			Debug.Log("Undefined Item from UpdateItemValue()");
		}	
	}


	void PurchaseOrUpgradeItem()
	{
		// At maxLV the call does nothing and shows no notice.
		if(itemLevel < maxLV)
		{
			// Gold is checked in EncryptedPlayerPrefs but removed through AddCoins with the
			// negated cost.
			if(itemCost[itemLevel] <= EncryptedPlayerPrefs.GetInt("totalAmountOfGold"))
			{
				GamerAssetScript.AddCoins(-itemCost[itemLevel]);	// deduct gold amount.				
				// Passes the level label's transform so the effect appears at this slot;
				// ItemShopControlScript.MakeLevelUpEff takes such a transform.
				PanelOfItemShop.SendMessage("MakeLevelUpEff", _labelOfItemLV.transform, SendMessageOptions.DontRequireReceiver);
				
				string 	keyNameOfItemLevel	=	EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
											+	itemNumber.ToString("00") + "Level";
							
				itemLevel++;
				EncryptedPlayerPrefs.SetInt(keyNameOfItemLevel, itemLevel);
				
				GameObject.Find("AnchorOfMission").SendMessage("OnGetNumOfAccomplishment", SendMessageOptions.DontRequireReceiver);
												
				// BtnStateChecker runs last because, at full level, it overwrites the cost and
				// explanation text that UpdateItemInfo has just set.
				UpdateItemValue();
				UpdateItemInfo();
				BtnStateChecker();
			}
			else
			{
				uiMaster.SendMessage("ChangeStateToShowNoticeAboutLackMoney"
									, SendMessageOptions.DontRequireReceiver);				
			}
		}
	}
	
	void BtnStateChecker()
	{
		CheckItemLevel();
		
		if(!fullUpgrade)
		{
			_btnOfPurchase.enabled 	= 	true;
			_btnOfPurchase.isEnabled = 	true;

			_labelOfBtnName.text	=	btnText;
		}
		else
		{
			_btnOfPurchase.enabled 	= 	false;
			_btnOfPurchase.isEnabled = 	false;
			
			_labelOfBtnName.text	=	btnTextWhenMax;
			_labelOfItemCost.text	=	"-";
			
			if(_kindOfItem == KindOfItem.WeaponUpgrade)
			{			
				_labelOfItemExplanation.text	=	"Fully Upgraded.";				
			}
			else if(_kindOfItem == KindOfItem.HPUpgrade)
			{
				_labelOfItemExplanation.text	=	"Fully Upgraded.";				
			}
			else if(_kindOfItem == KindOfItem.StaminaUpgrade)
			{
				_labelOfItemExplanation.text	=	"Fully Upgraded.";					
			}
			else if(_kindOfItem == KindOfItem.MovingBlockSpeedUpgrade)
			{
				_labelOfItemExplanation.text	=	"Fully Upgraded.";
			}
			else if(_kindOfItem == KindOfItem.Skill01Upgrade)
			{
				_labelOfItemExplanation.text	=	"Fully Upgraded.";
			}
			else
			{			
				Debug.Log("Undefined Item from UpdateItemInfo()");
			}	
		}
	} 


	void CheckItemLevel()
	{
		string	keyNameOfItemLevel	=	 EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
									+	itemNumber.ToString("00") + "Level";

		// Reads the saved level rather than the itemLevel field, so it reflects the value
		// PurchaseOrUpgradeItem has just written.
		if(EncryptedPlayerPrefs.GetInt(keyNameOfItemLevel) >= maxLV)
		{
			fullUpgrade	=	true;
		}
		else
		{
			fullUpgrade	=	false;
		}
	}
}
