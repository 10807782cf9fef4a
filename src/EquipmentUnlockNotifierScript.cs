using UnityEngine;
using System.Collections;

public class EquipmentUnlockNotifierScript : MonoBehaviour { 

	//The GameObject is active when it should show unlock notification
	//The GameObject is inactive when it should not show unlock notification

	//stores the final level number at which the equipment is unlocked
	public int[] unlockConditions;
	public GameObject unlockNotification;

	//set to false by default, will be set to true during runtime
	private bool isUnlock = false;

	//stores the player pref key of the notification being checked
	private string key;
	// Use this for initialization
	void Start () {
		StartCoroutine(CheckUnlock());
	}

	//by default notification will be set to inactive, do not show
	//only if an unlock condition is met and not yet seen then start showing
	IEnumerator CheckUnlock(){
		// isUnlock is false on every fresh instance, so this branch runs only if Start runs again
		// on the same object.
		if(isUnlock){
			ShowUnlockNotification();
		}
		else {

			for (int i = 0; i < unlockConditions.Length; i++){

				//checks if the conditions are met
				if((EncryptedPlayerPrefs.GetInt("myFinalLevel")+1) >= unlockConditions[i]){
					
					//complete encrypted key for player
					key = "notificationOf"+unlockConditions[i];

					//checks if the notification has been seen or not
					if(EncryptedPlayerPrefs.GetString(key) != "seen"){
						ShowUnlockNotification();
						// The loop keeps going after a hit, so several unseen conditions all call
						// Show on the same object.
						isUnlock = true;
					}
				}
			}
		}
		yield return 0;
	}
	
	//shows the unlock notification
	void ShowUnlockNotification(){

		unlockNotification.SetActive(true);
	}

	//hides the unlock notifcaiton
	void HideUnlockNotification(){

		unlockNotification.SetActive(false);
	}
	
	//changes the status of the notifications to seen
	void OnMakeUnlockNOtificationSeen(){
		StartCoroutine(MakeUnlockNOtificationSeen());
	}

	//makes the notifications seen
	IEnumerator MakeUnlockNOtificationSeen(){

		for (int i = 0; i < unlockConditions.Length; i++){

			//checks if the conditions are met
			if((EncryptedPlayerPrefs.GetInt("myFinalLevel")+1) >= unlockConditions[i]){
				
				//complete encrypted key for player
				key = "notificationOf"+unlockConditions[i];
				
				// Only keys never written are marked, so a condition already marked seen is
				// skipped and its notice is not hidden again here.
				if(!EncryptedPlayerPrefs.HasKey(key)){
					EncryptedPlayerPrefs.SetString(key, "seen");
					HideUnlockNotification();
				}
			}
		}
		yield return 0;
	}

}
