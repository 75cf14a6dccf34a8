using UnityEngine;

public class Gun : MonoBehaviour {
	// Set by GameGUI while the game-over screen shows.
	public static bool khapsa;
}
