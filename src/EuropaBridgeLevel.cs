/*
 * On Start, the Builder places a port followed by west(), two coal and two iron at fixed
 * positions.
 */
using UnityEngine;

public class EuropaBridgeLevel : MonoBehaviour {

	public Builder b;
	
	// Use this for initialization
	void Start () {
		b.set(-8, 8).port().west();

		b.set(-34, 32).coal();
		b.set(-28, 36).coal();
		
		b.set(26, 0).iron();
		b.set(26, 2).iron();
	}
	
}
