using UnityEngine;

/// <summary>
/// Holds HP, makes the floating bar, and sets starting HP by character type from saved progress.
/// </summary>
public class HealthForNGUIScript : MonoBehaviour {
	
	public UISlider hpBar;
	public float maxHP;
	public float currentHP;
	[HideInInspector]
	public float percentOfHPBar;
	public UILabel damageLabel;
	public TypeOfChar _typeOfChar;
	public enum TypeOfChar{
		MainCharacter,
		ClientCharacter,
		EnemyCharacter,
	}
	public float floatingPower = 5f;
	public float lifeTime = 1f;
	public float damageDisplayHeight = 1f;
	
	// Use this for initialization
	void Start () {
		// The bar is made before maxHP is adjusted; it reads the percentage each frame, so it
		// still shows the final values.
		MakeHPBar();
		
		// In case of making HP for main character of the game
		if (_typeOfChar == TypeOfChar.MainCharacter) {
			// Level 0 always starts at full. Later levels start full only when entering from a
			// checkpoint, and otherwise carry over the saved HP.
			if (EncryptedPlayerPrefs.GetInt("currentLevel")!= 0){
				if (EncryptedPlayerPrefs.GetString("fromCheckPoint") == "true") {
					// The bonus is a percentage. A 20 bonus on 100 HP gives 120.
					maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
					currentHP = maxHP;
				}else{
					maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
					currentHP = EncryptedPlayerPrefs.GetFloat("currentHP");
				}
			}else{
				maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
				currentHP = maxHP;
			}
			// In case of making HP for client character of the game
		}else if(_typeOfChar == TypeOfChar.ClientCharacter){
			if (EncryptedPlayerPrefs.GetInt("currentLevel")!= 0){
				if (EncryptedPlayerPrefs.GetString("fromCheckPoint") == "true") {
					maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
					currentHP = maxHP;
				}else{
					maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
					currentHP = EncryptedPlayerPrefs.GetFloat("currentHPOfPrincess");
				}
			}else{
				maxHP = maxHP + maxHP * (EncryptedPlayerPrefs.GetFloat("currentHPBonus")/100);
				currentHP = maxHP;
			}
			// Or in case of enemy characters in the game
		}else if(_typeOfChar == TypeOfChar.EnemyCharacter){
			// Unlike the bonus, this weight is a fraction. A weight of 0.5 on 100 HP gives 150.
			maxHP = maxHP + maxHP * EncryptedPlayerPrefs.GetFloat("weightOfHPOfCurrentLevel");
			currentHP = maxHP;
		}
			
	}
	
	void MakeHPBar(){
		UISlider hpBarPosition = (UISlider)Instantiate(hpBar, transform.position + new Vector3(0,1,0), Quaternion.identity);
		HPBarScript hpBarScrt = hpBarPosition.GetComponent<HPBarScript>();
		hpBarScrt.target = this.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Check alive
		if (currentHP <= 0) {
			// Clamped to zero, and KillThis is sent again every frame while HP stays at zero.
			currentHP = 0;
			transform.SendMessage("KillThis",SendMessageOptions.DontRequireReceiver);
		}else{
			// Not updated at zero, so the bar keeps its last value until its own checks handle the
			// death.
			percentOfHPBar = currentHP/maxHP;
		}
	}
	
	void ApplyDamage(float damage){
		currentHP -= damage;
	}
	
	void FloatDamageLabel (float damage) {
		// Create the damage label
		UILabel damagePopUp = (UILabel)Instantiate(damageLabel, transform.position + new Vector3(0,damageDisplayHeight,0), Quaternion.identity);
		
		// Set the amount of damage
		damagePopUp.text = "-" + damage.ToString("#");
		
		// Give the damage label some upwards speed
		Vector3 labelVelocity = damagePopUp.transform.localRotation * Vector3.up * floatingPower;
		damagePopUp.rigidbody.velocity = damagePopUp.rigidbody.velocity + labelVelocity;
	}
	
	void OnDestroy(){
		hpBar = null;
		damageLabel = null;
	}
}
