/*
 * On Start, the Builder places three sili, a port followed by south(), two iron and two coal at
 * fixed positions.
 */
using UnityEngine;

public class EuropaGreenLevel : MonoBehaviour {

	public Builder b;
	
	// Use this for initialization
	void Start () {
		b.set(-14, -4).sili();
		b.set(-16, -6).sili();
		b.set(-14, -8).sili();
		
		b.set(0, 8).port().south();
		
		b.set(8, -10).iron();
		b.set(10, -10).iron();
		
		b.set(12, 4).coal();
		b.set(12, 2).coal();
	}
	
}
