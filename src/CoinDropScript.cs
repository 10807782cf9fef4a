/*
 * Decides whether this object drops coins, and spawns them if it does. DropProbability starts the
 * chain: it adds a bonus for this object's type to the base chance, rolls once, and on success
 * picks a coin count and starts MakeCoin. That coroutine spawns one coin per frame and picks each
 * coin's kind with a weighted dice. Every lookup by type switches on this object's name, so Start
 * must have run first, and a name that matches no case keeps the previous values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinDropScript : MonoBehaviour {
	GameObject gameMaster;
	CoinDropPropertyScript coinDropProperty;

	bool allowToDrop;
	/// <summary>
	/// MakeCoin counts this down, and reaching 0 ends the coroutine.
	/// </summary>
	int coinQuantityToDrop;
	/// <summary>
	/// A percentage from 0 to 100, compared against a roll of 1 to 99.
	/// </summary>
	float dropProbability;
	float weightProbByMob;
	float weightValueOfProb;

	public float powerForShooting = 3.0f;
	public float minXAxisForShoot = -0.5f;
	public float maxXAxisForShoot = 0.5f;
	public float minYAxisForShoot = 1.0f;
	public float maxYAxisForShoot = 2.0f;

	GameObject[] coins;
	int coinKind;

	int[] probOfEachCoins;

	int sumOfProbOfCoinKind;
	int[] probRangeOfEachCoins;

	void Start () {
		// A GameObject named GameMaster must exist when Start runs. The component found here is
		// reused for every drop.
		gameMaster = GameObject.Find ("GameMaster");
		coinDropProperty = gameMaster.GetComponent<CoinDropPropertyScript> ();
	}

	void DropProbability() {
		// This starts at 0, so the first call takes this branch. Once a computed value reaches 100
		// or more, later calls set it to 100 instead of working it out again. Example: a base of
		// 20 plus a weight of 15 gives 35.
		if (dropProbability < 100f) {
			GetWeightProb();
			dropProbability = coinDropProperty.basicProbOfGoldDrop + weightProbByMob;
		}
		else {
			dropProbability = 100f;
		}
		DicisionToDropCoins ();
	}

	void GetWeightProb() {
		// Instantiated names carry Unity's "(Clone)" suffix. A name that matches no case leaves
		// weightProbByMob unchanged, which is 0 on first use.
		switch (gameObject.name) {
		case "Footman(Clone)":
			// The Footman clone reads the Swordsman settings here and in the other switches.
			weightProbByMob = coinDropProperty.weightValueOfSwordsman;
			break;
		case "Spearman(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfSpearman;
			break;
		case "Archer(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfArcher;
			break;
		case "Mage(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfMage;
			break;
		case "Hyena(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfHyena;
			break;
		case "Knight(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfKnight;
			break;
		case "Ogre(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfOgre;
			break;
		case "Dragoon(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfDragoon;
			break;
		case "Shieldman(Clone)":
			weightProbByMob = coinDropProperty.weightValueOfShieldman;
			break;
		}
	}

	void DicisionToDropCoins() {
		// The int overload excludes its max, so i runs from 1 to 99. With dropProbability 35,
		// rolls 1 to 34 drop, which is 34 of 99 outcomes. At 100, every roll drops.
		int i = Random.Range (1, 100);
		if (i < dropProbability) {
			allowToDrop = true;
		}
		else {
			allowToDrop = false;
		}
		if (allowToDrop) {
			coins = new GameObject[coinDropProperty.coins.Length];
			// After this line, coins refers to the same array as the property component, not to a
			// copy.
			coins = coinDropProperty.coins;
			CoinQuantity();
			// The count is set before the coroutine starts, so MakeCoin loops exactly that many
			// times.
			StartCoroutine(MakeCoin());
		}
	}

	void CoinQuantity() {
		switch (gameObject.name) {
		case "Footman(Clone)":
			// Adding 1 makes the max inclusive: a range of [2, 5] yields 2, 3, 4 or 5.
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForSwordsman[0], coinDropProperty.coinQuantityRangeForSwordsman[1] + 1);
			break;
		case "Spearman(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForSpearman[0], coinDropProperty.coinQuantityRangeForSpearman[1] + 1);
			break;
		case "Archer(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForArcher[0], coinDropProperty.coinQuantityRangeForArcher[1] + 1);
			break;
		case "Mage(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForMage[0], coinDropProperty.coinQuantityRangeForMage[1] + 1);
			break;
		case "Hyena(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForHyena[0], coinDropProperty.coinQuantityRangeForHyena[1] + 1);
			break;
		case "Knight(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForKnight[0], coinDropProperty.coinQuantityRangeForKnight[1] + 1);
			break;
		case "Ogre(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForOgre[0], coinDropProperty.coinQuantityRangeForOgre[1] + 1);
			break;
		case "Dragoon(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForDragoon[0], coinDropProperty.coinQuantityRangeForDragoon[1] + 1);
			break;
		case "Shieldman(Clone)":
			coinQuantityToDrop = Random.Range (coinDropProperty.coinQuantityRangeForShieldman[0], coinDropProperty.coinQuantityRangeForShieldman[1] + 1);
			break;
		}
	}

	void CoinKindProperty() {
		// Copies this type's weights into a new array on each call, so later edits to the property
		// arrays apply to the next coin. An unmatched name keeps the previous array, which is null
		// on first use.
		switch (gameObject.name) {
		case "Footman(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForSwordsman.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForSwordsman.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForSwordsman[i];
			}
			break;
		case "Spearman(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForspearman.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForspearman.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForspearman[i];
			}
			break;
		case "Archer(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForArcher.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForArcher.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForArcher[i];
			}
			break;
		case "Mage(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForMage.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForMage.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForMage[i];
			}
			break;
		case "Hyena(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForHyena.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForHyena.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForHyena[i];
			}
			break;
		case "Knight(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForKnight.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForKnight.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForKnight[i];
			}
			break;
		case "Ogre(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForOgre.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForOgre.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForOgre[i];
			}
			break;
		case "Dragoon(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForDragoon.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForDragoon.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForDragoon[i];
			}
			break;
		case "Shieldman(Clone)":
			probOfEachCoins = new int[coinDropProperty.probOfEachCoinsForShieldman.Length];
			for (int i = 0; i < coinDropProperty.probOfEachCoinsForShieldman.Length; i++) {
				probOfEachCoins[i] = coinDropProperty.probOfEachCoinsForShieldman[i];
			}
			break;
		}
	}

	/// <summary>
	/// Weighted pick. For weights [60, 30, 10] the running totals are 60, 90 and 100. A dice of
	/// 1..60 picks kind 0, 61..90 picks kind 1, and 91..100 picks kind 2.
	/// </summary>
	void ChooseCoinKind() {
		CoinKindProperty ();
		sumOfProbOfCoinKind = 0;
		for (int i = 0; i < probOfEachCoins.Length; i++) {
			sumOfProbOfCoinKind = sumOfProbOfCoinKind + probOfEachCoins[i];
		}
		// The int Random.Range excludes its max, so the dice runs from 1 to the total. If the
		// weights are all zero, coinKind keeps its previous value.
		int dice = Random.Range (1, sumOfProbOfCoinKind + 1);
		probRangeOfEachCoins = new int[probOfEachCoins.Length];
		for (int i = 0; i < probOfEachCoins.Length; i++) {
			// Slot 0 covers values from 1 up to its weight. Each later slot covers the values
			// above the previous running total, so a weight of zero gives an empty range and is
			// never picked.
			if (i <= 0) {
				probRangeOfEachCoins[i] = probOfEachCoins[i];
				if (dice <= probRangeOfEachCoins[i]) {
					coinKind = i;
				}
			}
			else {
				probRangeOfEachCoins[i] = probRangeOfEachCoins[i-1] + probOfEachCoins[i];
				if (dice > probRangeOfEachCoins[i-1] && dice <= probRangeOfEachCoins[i]) {
					coinKind = i;
				}
			}
		}
	}

	IEnumerator MakeCoin() {
		// Each pass spawns one coin and then yields, so the coins appear one per frame rather than
		// all at once.
		while (coinQuantityToDrop > 0) {
			ChooseCoinKind();
			// The coin spawns half a unit above this object. coinKind must be a valid index into
			// coins.
			GameObject newCoin = Instantiate (coins[coinKind], transform.position + new Vector3 (0f, 0.5f, 0f), Quaternion.identity) as GameObject;
			Vector3 ShootDirection = new Vector3 (Random.Range (minXAxisForShoot, maxXAxisForShoot), Random.Range (minYAxisForShoot, maxYAxisForShoot), 0.0f);
			// The coin is created with identity rotation, so this rotation leaves the direction
			// unchanged. With the defaults, the added velocity has x from -1.5 to 1.5 and y from 3
			// to 6.
			Vector3 powerVector = newCoin.transform.localRotation * ShootDirection * powerForShooting;
			newCoin.rigidbody.velocity = newCoin.rigidbody.velocity + powerVector;
			coinQuantityToDrop--;
			yield return 0;
		}
	}

	void OnDestroy() {
		// Clears only the references this component holds. The property component's coins array is
		// left as it is.
		gameMaster = null;
		coinDropProperty = null;
		coins = null;
	}
}
