/*
 * Holds the chased jet's health, 100 at start, which the HUD reads.
 */
using UnityEngine;

public class ChasedPlaneAI : MonoBehaviour {
	public int health = 100;
}
