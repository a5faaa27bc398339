/*
 * On Start, the Builder places a loop, then two iron, two coal and two sili at fixed positions.
 */
using UnityEngine;

public class GipulCatenaLevel : MonoBehaviour {

	public Builder b;
	
	// Use this for initialization
	void Start () {
		b.set(14, 8).loop();
		
		b.set(28, -36).iron();
		b.set(36, -30).iron();

		b.set(10, -40).coal();
		b.set(-4, -36).coal();

		b.set(6, 34).sili();
		b.set(22, 36).sili();
	}
}
