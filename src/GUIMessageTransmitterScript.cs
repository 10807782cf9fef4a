using UnityEngine;

/// <summary>
/// Carries the joypad's direction (-1, 0 or 1) from DirectionBarScript to the hero.
/// </summary>
public class GUIMessageTransmitterScript : MonoBehaviour {
	public float moveValue;
}
