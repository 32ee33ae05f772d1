/*
 * Holds the player's health, 1000 at start, which the HUD reads.
 */
using UnityEngine;

public class PlayerPlaneControl : MonoBehaviour {
	public int health = 1000;
}
