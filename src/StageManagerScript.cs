using UnityEngine;

public class StageManagerScript : MonoBehaviour {
}
