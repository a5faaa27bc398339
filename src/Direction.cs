/*
 * Four compass directions, numbered clockwise from North at zero to West at three.
 */
using UnityEngine;

public enum Direction : int {
	North = 0,
	East  = 1,
	South = 2,
	West  = 3
}
