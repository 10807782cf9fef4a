/*
 * Keeps one equipped slot per kind of equipment. Start marks the saved slot, or the default one,
 * as equipped. OnGetNumOfEquipedEquipment, sent by EquipmentSlotScript.EquipIt, unequips every
 * other slot.
 */
using UnityEngine;

public class EquipmentManagerScript : MonoBehaviour {

	public string kindOfEquipment;
	public GameObject[] equipments;
	public int numOfEquipedEquipment;
	public int numOfDefaultEquipment;
	string equipedEquipment;
	
	// Use this for initialization
	void Start () {
		if(EncryptedPlayerPrefs.HasKey(kindOfEquipment)){
			numOfEquipedEquipment = EncryptedPlayerPrefs.GetInt(kindOfEquipment);
		}else{
			numOfEquipedEquipment = numOfDefaultEquipment;
		}
		equipments[numOfEquipedEquipment].GetComponent<EquipmentSlotScript>().isEquiped = true;
	}


	
	void OnGetNumOfEquipedEquipment(int numOfEquipment)
	{
		for(int i = 0; i < equipments.Length; i ++){
			// Compares array position with the slot's number, so equipments must be ordered by
			// epuipmentNum.
			if(i != numOfEquipment){
				equipments[i].GetComponent<EquipmentSlotScript>().UnequipIt();
			}
		}
	}

}
