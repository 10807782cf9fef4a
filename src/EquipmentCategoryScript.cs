/*
 * Drives an equipment list panel with a weapon category and a shield category. Showing one
 * category hides the other, resets the scroll position and disables the button of the shown
 * category. Enabling the object fades it in and restores its position and clip range. Disabling it
 * drops alpha to 0, returns to the weapon category and stops any spring motion.
 */
using UnityEngine;

public class EquipmentCategoryScript : MonoBehaviour {

	public GameObject categoryOfWeapon;
	public GameObject categoryOfShield;
	public UIImageButton _btnOfWeapon;
	public UIImageButton _btnOfShield;

	UIDraggablePanel _dp;

	/// <summary>
	/// NGUI clip range: centre x and y, then width and height.
	/// </summary>
	Vector4 clippingRage = new Vector4(0f, -12.0f, 650.0f, 270.0f);
	
	// Use this for initialization
	void Start () {
		_dp = gameObject.GetComponent<UIDraggablePanel>();
		OnShowWeaponCategory(); // Init
	}
	
	void OnEnable()
	{
		// Fades to alpha 1.1 over half a second; OnDisable sets alpha to 0 with zero duration.
		TweenAlpha.Begin(gameObject, 0.5f, 1.1f);
		InitPanelPosition(gameObject);
	}

	void OnDisable()
	{
		TweenAlpha.Begin(gameObject, 0f, 0f);
		OnShowWeaponCategory(); // Init
		StopSpring(gameObject);
	}
	
	void OnShowWeaponCategory()
	{
		_dp.ResetPosition();
		categoryOfWeapon.SetActive( true );
		categoryOfShield.SetActive( false );
		
		if(_btnOfWeapon.isEnabled){
			_btnOfWeapon.isEnabled = false;
		}
		_btnOfShield.isEnabled = true;
	}
	
	void OnShowShieldCategory()
	{
		_dp.ResetPosition();
		categoryOfWeapon.SetActive( false );
		categoryOfShield.SetActive( true );
		
		_btnOfWeapon.isEnabled = true;
		if(_btnOfShield.isEnabled){
			_btnOfShield.isEnabled = false;
		}
	}
	
	void InitPanelPosition(GameObject draggablePanel)
	{
		Vector3 tfPos = draggablePanel.transform.localPosition;
		// Only x is reset, undoing horizontal scrolling; y and z are kept.
		tfPos.x = 0;
		draggablePanel.transform.localPosition = tfPos;
		draggablePanel.GetComponent<UIPanel>().clipRange = clippingRage;
		draggablePanel.GetComponent<UIPanel>().Refresh();
	}

	void StopSpring(GameObject draggablePanel)
	{
		// Disabling the spring keeps it from moving the panel after the reset.
		if(draggablePanel.GetComponent<SpringPanel>())
		{
			draggablePanel.GetComponent<SpringPanel>().enabled = false;
		}
	}


}
