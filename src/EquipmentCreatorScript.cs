/*
 * When enableFunction is set, activates one entry of weapon; for characters the index is the
 * equipped number saved under kindOfEquipment.
 */
using UnityEngine;

public class EquipmentCreatorScript : MonoBehaviour {


	public int equipmentNumber;
	public bool enableFunction;
	public GameObject[] weapon;
	public bool isCharacter;
	public string kindOfEquipment;
	
	
	// Use this for initialization
	void Start () {
	
		if(enableFunction == true)
		{
			if(isCharacter == true){
				equipmentNumber = EncryptedPlayerPrefs.GetInt(kindOfEquipment);
			}
			// Non-characters use the inspector value of equipmentNumber; either way it must be a
			// valid index into weapon.
			weapon[equipmentNumber].SetActive( true );
		}

	}
}
