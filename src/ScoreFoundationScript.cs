/*
 * Declares an empty component; Unity calls nothing on it, since it defines no messages.
 */
using UnityEngine;

public class ScoreFoundationScript : MonoBehaviour {
}
