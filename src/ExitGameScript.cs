using UnityEngine;

//use AndroidDialog
public class ExitGameScript : MonoBehaviour {



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//if user presses back button on Android device the the exit menu opens
		if(Input.GetKeyDown(KeyCode.Escape)){
			showExitMenu();
		}
	}

	//show the exit menu
	void showExitMenu(){
		//create and define at android dialog
		AndroidDialog d = AndroidDialog.Create("Exit Menu","Do you really want to exit this game?", "Yes", "No");
		// Each Back press makes a new dialog, and the listener is removed in the handler so it
		// fires once per dialog.
		d.addEventListener("complete", OnDialogClose);
	}
    
	//method for take action based on selected exit option
	private void OnDialogClose(CEvent e)
	{
		(e.dispatcher as AndroidDialog).removeEventListener("complete", OnDialogClose);
		
		switch((AndroidDialogResult)((int)e.data))
		{
		case AndroidDialogResult.YES:
			// Killing the process ends the app at once, without Unity's normal quit steps.
			System.Diagnostics.Process.GetCurrentProcess().Kill();
			break;

		// Choosing No keeps the game running.
		case AndroidDialogResult.NO:
					break;
		}
	}
}
