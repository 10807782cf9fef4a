/*
 * Reads the player's saved level at start, finds which difficulty tier it falls into, and copies
 * that tier's tuning values into the AIControlScript on the same GameObject. The tier table is a
 * set of parallel arrays indexed like levelRange.
 */
using UnityEngine;

public class AIBalancingScript : MonoBehaviour
{
	//Script pour équilibrer la difficuleté du jeu en fonction du niveau du joueur

	//données reçues de EncryptedPlayerPref
    int curLevel;
    /// <summary>
    /// Tier thresholds, expected in ascending order and compared against curLevel + 1; every tuning
    /// array below is read at the same index, so each must be at least as long as this one.
    /// </summary>
    public int[] levelRange;
    public float[] reconnaissanceSpeed; 
    public float[] maxSpeed;
    public float[] distanceToRun;
    public float[] intervalToNextAction;
    public float[] intervalRangeOfAction;
    int appliedLevel;
   
    AIControlScript _acs;

    void Start()
    {
        _acs = gameObject.GetComponent<AIControlScript>();
		curLevel = EncryptedPlayerPrefs.GetInt("currentLevel");
        // Runs after _acs is fetched, because SetValue writes straight into it.
        SetValue();
    }

    void SetValue()
    {
        // Example: with levelRange {1, 5, 10}, curLevel 9 gives 10, so the last tier applies.
        if (curLevel + 1 >= levelRange[(levelRange.Length-1)])
        {
            appliedLevel = levelRange[levelRange.Length - 1];
            _acs.reconnaissanceSpeed = reconnaissanceSpeed[levelRange.Length - 1];
            _acs.maxSpeed = maxSpeed[levelRange.Length - 1];
            _acs.distanceToRun = distanceToRun[levelRange.Length - 1];
            _acs.intervalToNextAction = intervalToNextAction[levelRange.Length - 1];
            _acs.intervalRangeOfAction = intervalRangeOfAction[levelRange.Length - 1];
        }
        else
        {
            //cette boucle for intervient pour indiquer au script AIControlScript la difficulté du AIScript actuel en fonction du niveau
            for (int r = 0; r < levelRange.Length; r++)
            {
                // Keeping r at or below Length - 2 keeps levelRange[r + 1] in bounds. Example:
                // curLevel 3 gives 4, which lies in [1, 5), so tier 0 applies. Below
                // levelRange[0], nothing matches and the AIControlScript keeps its own values.
                if (r <= (levelRange.Length - 2) && (curLevel+1) >= levelRange[r] && (curLevel+1) < levelRange[r + 1])
                {
                    appliedLevel = levelRange[r];
                    _acs.reconnaissanceSpeed = reconnaissanceSpeed[r];
                    _acs.maxSpeed = maxSpeed[r];
                    _acs.distanceToRun = distanceToRun[r];
                    _acs.intervalToNextAction = intervalToNextAction[r];
                    _acs.intervalRangeOfAction = intervalRangeOfAction[r];
                }
            }
        }
    }
}
