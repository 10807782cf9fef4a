/*
 * Holds the coin-drop tuning that CoinDropScript reads from the GameMaster object: a base drop
 * chance, a bonus per enemy type added to it, an inclusive coin-count range per type, and integer
 * weights that pick which entry of coins each dropped coin uses.
 */
using UnityEngine;

public class CoinDropPropertyScript : MonoBehaviour {
	public GameObject[] coins;
	public float basicProbOfGoldDrop;
	public float weightValueOfSwordsman;
	public float weightValueOfSpearman;
	public float weightValueOfArcher;
	public float weightValueOfMage;
	public float weightValueOfHyena;
	public float weightValueOfKnight;
	public float weightValueOfOgre;
	public float weightValueOfDragoon;
	public float weightValueOfShieldman;

	/// <summary>
	/// Each range needs at least two entries. Index 0 is the minimum and index 1 is the maximum,
	/// and both ends are inclusive.
	/// </summary>
	public int[] coinQuantityRangeForSwordsman;
	public int[] coinQuantityRangeForSpearman;
	public int[] coinQuantityRangeForArcher;
	public int[] coinQuantityRangeForMage;
	public int[] coinQuantityRangeForHyena;
	public int[] coinQuantityRangeForKnight;
	public int[] coinQuantityRangeForOgre;
	public int[] coinQuantityRangeForDragoon;
	public int[] coinQuantityRangeForShieldman;

	/// <summary>
	/// Weights are relative to one another, not percentages. An array must not be longer than
	/// coins, because the index it picks is used to address coins.
	/// </summary>
	public int[] probOfEachCoinsForSwordsman;
	public int[] probOfEachCoinsForspearman;
	public int[] probOfEachCoinsForArcher;
	public int[] probOfEachCoinsForMage;
	public int[] probOfEachCoinsForHyena;
	public int[] probOfEachCoinsForKnight;
	public int[] probOfEachCoinsForOgre;
	public int[] probOfEachCoinsForDragoon;
	public int[] probOfEachCoinsForShieldman;
}
