/*
 * Fills the shop's detail panel from the selected ItemInfoScript and carries out purchases.
 * selectedItemObj is set by the slot being selected, and UpdateSelectedItemInfo copies that slot's
 * itemNumber into selectedItemNumber, which every slot's Update compares with its own number. A
 * purchase spends gold from EncryptedPlayerPrefs, raises and saves the slot's level or quantity,
 * then redraws the panel and rewrites the stored effect.
 */
using UnityEngine;

public class ItemShopManagerScript : MonoBehaviour
{	
	public	GameObject 	selectedItemObj;
	[HideInInspector] public int		selectedItemNumber;

	public	GameObject	itemName;
	public	GameObject	itemExplainasion;
	public	GameObject	itemEffect;
	public	GameObject	itemCost;
	public	GameObject	purchaseBtn;

	UILabel				_itemNameLabel;
	UILabel				_itemExplainasionLabel;
	UILabel				_itemEffectLabel;
	UILabel				_itemCostLabel;
	UIImageButton		_purchaseImgBtn;

	
	void  Start ()
	{
		_itemNameLabel			=	itemName.GetComponent <UILabel>();
		_itemExplainasionLabel	=	itemExplainasion.GetComponent <UILabel>();
		_itemEffectLabel		=	itemEffect.GetComponent <UILabel>();
		_itemCostLabel			=	itemCost.GetComponent <UILabel>();
		_purchaseImgBtn			=	purchaseBtn.GetComponent <UIImageButton>();
	}

	void UpdateSelectedItemInfo ()
	{		
		ItemInfoScript	selectedItemInfo	=	selectedItemObj.GetComponent <ItemInfoScript>();
		// Refreshed first so itemEffect holds the current text before it is copied to the label.
		selectedItemInfo.RefreshInfo();

		selectedItemNumber		=	selectedItemInfo.itemNumber;
		_itemNameLabel.text		=	selectedItemInfo.itemName;
		_itemExplainasionLabel.text	=	selectedItemInfo.itemExplaination;
		_itemEffectLabel.text	=	selectedItemInfo.itemEffect;
		// This reads itemCost[itemLevel] before fullUpgrade is checked, so itemCost needs an entry
		// for every level up to maxinumLevel - 1.
		_itemCostLabel.text		=	"" + selectedItemInfo.itemCost[selectedItemInfo.itemLevel].ToString("N0");

		selectedItemInfo.CheckItemLevel();
		if(selectedItemInfo.fullUpgrade)
		{
			_itemCostLabel.text	= 	"-";
		}
		else
		{
			_itemCostLabel.text	=	"" + selectedItemInfo.itemCost[selectedItemInfo.itemLevel].ToString("N0");
		}
	}


	public void UpdatePurchaseBtn()
	{
		ItemInfoScript	selectedItemInfo	=	selectedItemObj.GetComponent <ItemInfoScript>();
		
		selectedItemInfo.CheckItemLevel();
		if(selectedItemInfo.fullUpgrade)
		{
			_purchaseImgBtn.isEnabled	=	false;
		}
		else
		{
			_purchaseImgBtn.isEnabled	=	true;
		}
	}

	void PurchaseItem ()
	{		
		ItemInfoScript		selectedItemInfo	=	selectedItemObj.GetComponent <ItemInfoScript>();
		
		// Uses the same threshold as CheckItemLevel: the last allowed level is maxinumLevel - 1.
		if(selectedItemInfo.itemLevel < selectedItemInfo.maxinumLevel - 1)
		{
			// itemCost at the current level is the price of the next step. With 500 gold and a
			// cost of 300, 200 is saved and the level rises by one.
			if(selectedItemInfo.itemCost[selectedItemInfo.itemLevel] <= EncryptedPlayerPrefs.GetInt("totalAmountOfGold"))
			{					
				int		returnGold	=	EncryptedPlayerPrefs.GetInt("totalAmountOfGold") - selectedItemInfo.itemCost[selectedItemInfo.itemLevel];
				EncryptedPlayerPrefs.SetInt("totalAmountOfGold", returnGold);


				if(selectedItemInfo._itemKind == ItemInfoScript.ItemKind.Armor
					|| selectedItemInfo._itemKind == ItemInfoScript.ItemKind.Weapon)
				{
					string 	keyNameOfItemLevel	=	EncryptedPlayerPrefs.GetInt("selectedCharNum").ToString("00")
											+	selectedItemInfo.itemNumber.ToString("00") + "Level";
					
					selectedItemInfo.itemLevel++;
					EncryptedPlayerPrefs.SetInt(keyNameOfItemLevel, selectedItemInfo.itemLevel);	
				}
				else
				{
					string 	keyNameOfItemQuantity	=	selectedItemInfo.itemNumber.ToString("00") + "Quantity";
					selectedItemInfo.itemLevel++;
					
					EncryptedPlayerPrefs.SetInt(keyNameOfItemQuantity, selectedItemInfo.itemLevel);
				}


				// Runs after the level is saved, so the panel and the effect keys show the new
				// level.
				UpdateSelectedItemInfo();					
				selectedItemInfo.UpdateEffectOfItems();
			}
			else
			{
				Debug.Log("Not enough money.");
			}
			
		}
		else
		{
			Debug.Log("Unable to upgrade. It is already maximum level.");
		}
	}
}
