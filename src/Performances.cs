/*
 * Static counters shared across the game; each check is true only once its count strictly exceeds
 * its cap, so 16 enemies against 15 is too many.
 */
using UnityEngine;

public class Performances : MonoBehaviour {
	public static float towers = 0;
	public static float maxTowers = 30;
	public static float enemies = 0;
	public static float maxEnemies = 15;

	public static bool tooManyTowers () {
		return towers > maxTowers;
	}

	public static bool tooManyEnemies () {
		return enemies > maxEnemies;
	}
}
