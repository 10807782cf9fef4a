/*
 * Runs one entry in the item shop list. On Start it loads the item's saved level (for the potion,
 * its quantity) from EncryptedPlayerPrefs, stores the derived effect value and labels the slot.
 * Every frame it compares its itemNumber with ItemShopManagerScript.selectedItemNumber to switch
 * between the selected and unselected look, and asks the manager to redraw the detail panel on a
 * change. RefreshInfo builds the effect text that the manager copies into that panel.
 * CheckItemLevel sets fullUpgrade from the saved value, and both this script and the manager read
 * it before labelling buttons.
 */
using UnityEngine;
using System.Collections;

public class ItemInfoScript : MonoBehaviour
{
	[HideInInspector]
	public enum ItemKind
	{
		Weapon,
		Armor,
		HPPotion,
	}
	
	private	ItemShopManagerScript _itemShopMng;
	private	UIImageButton 				_thisImgBtn;
	private	UILabel 					_btnUILabel;
	private	UILabel 					_lvUILabel;
	
	public	ItemKind					_itemKind;
	
	public	float 						basicValue;
	public	float 						itemBonus;
	public	float 						finalValue;
	
	public	int 						itemNumber;	
	public	string						itemName;
	public	string						itemExplaination;			
	public	string						itemEffect;					
	
	public	int							itemLevel;
	public	int 						maxinumLevel;
	[HideInInspector] public bool		fullUpgrade;

	public	GameObject					levelLabel;
	public	GameObject					btnLabel;
	public	string						btnName;
	public	int[]						itemCost;

	
	bool	doSelect;
	bool	doUnselect;
	
	
	/// <summary>
	/// Runs for the object's lifetime and recomputes finalValue from itemLevel for the current
	/// kind. Each pass yields once inside the case and again after the switch, so the value is
	/// refreshed every second frame.
	/// </summary>
	IEnumerator SetItemFunction()
	{
		while(true)
		{
			switch(_itemKind)
			{
			case ItemKind.Weapon:
				FunctionOfWeapon(itemLevel);			
				yield return 0;				
				break;
			case ItemKind.Armor:
				FunctionOfArmor(itemLevel);
				yield return 0;				
				break;
			case ItemKind.HPPotion:
				FunctionOfHPPotion();
				yield return 0;
				break;
			}
			yield return 0;
		}
	}
	
	
	void  Start ()
	{	
		StartCoroutine(SetItemFunction());
		
		if(_itemKind == ItemKind.Weapon || _itemKind == ItemKind.Armor)	// if item kind is in the category of equipment
		{			
			// Equipment levels are saved per character as the two-digit character number, the
			// two-digit item number, then "Level", so character 1 with item 3 reads "0103Level".
			string keyName	=	EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
							+	itemNumber.ToString("00") + "Level";
			
			itemLevel	=	EncryptedPlayerPrefs.GetInt(keyName);
			UpdateEffectOfItems();
		}
		else	// if item kind is in the category of consumable.
		{
			// The quantity key has no character number, and the quantity is kept in itemLevel, so
			// the level-based code below treats quantity as the level.
			string keyName	=	itemNumber.ToString("00") + "Quantity";
			
			itemLevel	=	EncryptedPlayerPrefs.GetInt(keyName);		
			UpdateEffectOfItems();
		}
		
		_thisImgBtn 		=	transform.GetComponent <UIImageButton>();
		_itemShopMng		=	GameObject.Find("ItemShopPanel").GetComponent <ItemShopManagerScript>();
		_btnUILabel			=	btnLabel.GetComponent <UILabel>();
		_lvUILabel			=	levelLabel.GetComponent <UILabel>();

		// Saved levels start at 0, so level 0 shows "LV. 1".
		_lvUILabel.text	=	"LV. " + (itemLevel + 1).ToString("#");
		
	}


	void Update() {
				
		// doSelect and doUnselect both start false, and each branch sets its own flag and clears
		// the other. As a result the image change and the message happen only on the first frame
		// after a change.
		if(itemNumber != _itemShopMng.selectedItemNumber)
		{
			if(!doSelect)
			{				
				UnselectedBtnImage();
				
				doSelect 	=	true;
				doUnselect	=	false;
				_itemShopMng.SendMessage("UpdateSelectedItemInfo", SendMessageOptions.DontRequireReceiver);
			}			
		}
		else 
		{			
			if(!doUnselect)
			{
				SelectedBtnImage();
				doUnselect	=	true;
				doSelect	=	false;
			}

			// SelectedBtnImage has just set selectedItemObj, so this resend fires only if the
			// manager's reference is cleared while this slot still matches the selected number.
			if(_itemShopMng.selectedItemObj == null)
			{
				_itemShopMng.SendMessage("UpdateSelectedItemInfo", SendMessageOptions.DontRequireReceiver);
			}
		}		
	}

	void ProcessWithTouch ()
	{
		SelectedBtnImage();
	}	
	

	void SelectedBtnImage ()
	{
		// This must be set before RefreshInfo, because its UpdatePurchaseBtn call reads
		// selectedItemObj; disabling the button keeps the selected slot from being pressed again.
		_itemShopMng.selectedItemObj = this.gameObject;		
		_thisImgBtn.isEnabled		 = false;
		
		RefreshInfo();
		CheckItemLevel();

		if(_itemKind == ItemKind.Weapon)
		{
			if(!fullUpgrade)
			{
				_btnUILabel.text = btnName;
			}
			else
			{				
				_btnUILabel.text = "Max Level";
			}
		}
		else if(_itemKind == ItemKind.Armor)
		{
			if(!fullUpgrade)
			{
				_btnUILabel.text = btnName;
			}
			else
			{			
				_btnUILabel.text = "Max Level";
			}
		}
		else if(_itemKind == ItemKind.HPPotion)
		{
			if(!fullUpgrade)
			{			
				_btnUILabel.text = btnName;
			}
			else
			{
				_btnUILabel.text = "Max Quantity";
			}
		}
	}


	public void RefreshInfo ()
	{
		_lvUILabel.text	=	"LV. " + (itemLevel + 1).ToString("#");
		_itemShopMng.UpdatePurchaseBtn();
		
		CheckItemLevel(); 

		if(_itemKind == ItemKind.Weapon)
		{
			if(!fullUpgrade)
			{
				// With basicValue 10, itemBonus 0.1 and level 2 this gives "12 % -> 13%", showing
				// the current and the next level.
				itemEffect	= 	"" + FunctionOfWeapon(itemLevel) + " % -> " + FunctionOfWeapon(itemLevel + 1) +"%";			
			}
			else
			{									
				itemEffect 	= 	"" + FunctionOfWeapon(itemLevel) + "%";				
				_btnUILabel.text = "Max Level";			
			}
		}
		else if(_itemKind == ItemKind.Armor)
		{
			if(!fullUpgrade)
			{
				// Armor values fall with level, so the same inputs give "8 % -> 7%".
				itemEffect	= 	"" + FunctionOfArmor(itemLevel) + " % -> " + FunctionOfArmor(itemLevel + 1) +"%";			
			}
			else
			{				
				itemEffect 	= 	"" + FunctionOfArmor(itemLevel) + "%";				
				_btnUILabel.text = "Max Level";
			}
		}
		else if(_itemKind == ItemKind.HPPotion)
		{	
			itemEffect		=	"Recovers HP as " + FunctionOfHPPotion();
			
			if(fullUpgrade)
			{				
				_btnUILabel.text = "Max Quantity";
			}
		}		
	}	


	void UnselectedBtnImage ()
	{	
		_thisImgBtn.isEnabled	 = true;
		_thisImgBtn.normalSprite = "ItemSlot_normal";
	}


	public float FunctionOfWeapon (int lv)
	{		
		// Grows linearly from basicValue by itemBonus per level, and also overwrites the shared
		// finalValue field.
		finalValue	=	basicValue + (basicValue * (lv * itemBonus));
		return finalValue;
	}

	public float FunctionOfArmor (int lv)
	{	
		finalValue	=	basicValue - (basicValue * (lv * itemBonus));
		return finalValue;
	}

	public float FunctionOfHPPotion ()
	{	
		// Ignores the level, so buying more potions raises the quantity but not the recovery
		// amount.
		finalValue	=	basicValue * itemBonus;
		return finalValue;
	}

	public void CheckItemLevel ()
	{
		string keyName	= 	EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
						+	itemNumber.ToString("00") + "Level";
		if(_itemKind == ItemKind.HPPotion)
			keyName	=	itemNumber.ToString("00") + "Quantity";
				
		// Reads the saved value rather than itemLevel. With maxinumLevel 5, a saved level of 4
		// (shown as LV. 5) counts as full.
		if(EncryptedPlayerPrefs.GetInt(keyName) >= maxinumLevel - 1)
		{
			fullUpgrade = true;
		}
		else
		{
			fullUpgrade = false;
		}
	}


	public void UpdateEffectOfItems()
	{		
		if(_itemKind == ItemKind.Weapon)
		{
			string keyName	=	"currentWeaponEffect";				
			// These keys carry no character number, so each item of this kind that runs Start
			// overwrites the same value.
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfWeapon(itemLevel));
		}
		else if(_itemKind == ItemKind.Armor)
		{
			string keyName	=	"currentArmorEffect";				
			EncryptedPlayerPrefs.SetFloat(keyName, FunctionOfArmor(itemLevel));			
		}
		else if(_itemKind == ItemKind.HPPotion)
		{
			string keyOfPotionEff		=	"hpPotionEffect";
			string keyOfPotionQTY		=	"hpPotionQuantity";
			
			EncryptedPlayerPrefs.SetFloat(keyOfPotionEff, FunctionOfHPPotion());
			EncryptedPlayerPrefs.SetInt(keyOfPotionQTY, itemLevel);
		}
			
	}
}
