/*
 * Picks a row by the stored currentLevel and copies that row's action interval and interval range
 * into the AIControlScript on the same object.
 */
using UnityEngine;


public class MonsterBalancerScript : MonoBehaviour
{
	public float[] intervals;

	public float[] intervalRanges;

	private int curLV;

	private void Start()
	{
		AIControlScript component = base.gameObject.GetComponent<AIControlScript>();
		// Levels out of range use the last row; with five intervals, level 7 or -1 both give index
		// 4.
		if (EncryptedPlayerPrefs.GetInt("currentLevel") <= this.intervals.Length - 1 && EncryptedPlayerPrefs.GetInt("currentLevel") >= 0)
		{
			this.curLV = EncryptedPlayerPrefs.GetInt("currentLevel");
		}
		else
		{
			this.curLV = this.intervals.Length - 1;
		}
		component.intervalToNextAction = this.intervals[this.curLV];
		component.intervalRangeOfAction = this.intervalRanges[this.curLV];
	}
}
