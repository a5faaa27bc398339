/*
 * On start, uses chained Builder calls to place iron, rare and coal deposits plus three onion and
 * loop pairs, each loop shifted by (-2, +2) from its onion.
 */
using UnityEngine;

public class TerahCatenaLevel : MonoBehaviour {
	public Builder b;
	
	void Start() {
		b.set(-2, -24).iron();
		b.set(14, 28).iron();
		b.set(40, 0).iron();
		
		b.set(6, 0).rare();
		b.set(8, 38).rare();
		
		b.set(-40, -2).coal();
		b.set(-26, 36).coal();
		b.set(40, -44).coal();
		
		b.set(-30, -30).onion().east();
		b.set(-32, -28).loop();
		
		b.set(-20, 0).onion();
		b.set(-22, 2).loop();
		
		b.set(-10, 30).onion().east();
		b.set(-12, 32).loop();
	}
}
