/*
 * Loads per-level balance weights from a tab-separated text asset into three arrays, one row per
 * level. It then stores the row for the saved current level under three EncryptedPlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LevelBalancerScript : MonoBehaviour 
{	
	public	TextAsset	LevelBalancerTXT;
	
	StringReader		sr;
	
	int					currentLv;
		
	public	float[]		weightOfHP;
	public	float[]		weightOfDamage;
	public	float[]		weightOfPoint;


	void Start ()
 	{
		StartCoroutine(LevelBalancerTXTParser(LevelBalancerTXT, 3));	// numOfColumn == 3
		// StartCoroutine runs each coroutine up to its first yield, so the arrays are allocated
		// and filled before ChooseWeightValues reads them.
		StartCoroutine(ChooseWeightValues(EncryptedPlayerPrefs.GetInt("currentLevel")));
	}


	IEnumerator LevelBalancerTXTParser(TextAsset txtName, int numOfColumn)
	{
		sr 					= 	new StringReader(txtName.text);		
		string 	txtSrc 		= 	sr.ReadToEnd();
		
		// Splits on '\n' only, so a '\r' stays on the last column; empty lines are left out.
		string[] aLine		=	txtSrc.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		// InitProperties reaches its yield at once, so the arrays exist before the loops below.
		StartCoroutine(InitProperties(aLine.Length));

		string[,] values	=	new string[aLine.Length, numOfColumn];
		
		for(int i = 0 ; i < aLine.Length ; i++)
		{
			for(int k = 0 ; k < aLine[i].Split('\t').Length ; k++)
			{					
				values[i,k]		=	aLine[i].Split('\t')[k];
			}
		}
		
		for(int i = 0 ; i < aLine.Length ; i++)
		{	
			for(int k = 0; k < aLine[i].Split('\t').Length ; k++)
			{
				// The columns are the HP, damage and point weights; float.Parse accepts trailing
				// whitespace such as a leftover '\r'.
				weightOfHP[i]		=	float.Parse(values[i,0], System.Globalization.CultureInfo.InvariantCulture);
				weightOfDamage[i]	=	float.Parse(values[i,1], System.Globalization.CultureInfo.InvariantCulture);
				weightOfPoint[i]	=	float.Parse(values[i,2], System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		
		sr.Close();		
		yield return 0;
	}	


	IEnumerator InitProperties (int numOfLevel)
	{
		weightOfHP		=	new float[numOfLevel];
		weightOfDamage	=	new float[numOfLevel];
		weightOfPoint	=	new float[numOfLevel];
		yield return 0;
	}
	
	
	IEnumerator ChooseWeightValues (int currentLevel)
	{
		// Levels past the end of the table reuse its last row: with 10 rows, level 14 reads row 9.
		if(currentLevel > weightOfHP.Length - 1)
		{
			currentLevel	=	weightOfHP.Length - 1;
		}
		EncryptedPlayerPrefs.SetFloat("weightOfHPOfCurrentLevel", weightOfHP[currentLevel]);
		EncryptedPlayerPrefs.SetFloat("weightOfDamageOfCurrentLevel", weightOfDamage[currentLevel]);
		EncryptedPlayerPrefs.SetFloat("weightOfPointOfCurrentLevel", weightOfPoint[currentLevel]);
		
		yield return 0;
	}	
	
	
	void  OnDestroy ()
	{
		LevelBalancerTXT	=	null;
	}
}
