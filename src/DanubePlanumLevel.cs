/*
 * On Start, lays out the level through the Builder: each set call picks a position, and the
 * chained call places coal, iron, sili, rare or conveyorLoop there.
 */
using UnityEngine;

public class DanubePlanumLevel : MonoBehaviour {

	public Builder b;

	// Use this for initialization
	void Start () {
		b.set(12, -32).coal();
		
		b.set(26, -30).coal();

		b.set(-4, -28).coal();

		b.set(28, 0).iron();
		
		b.set(30, 12).iron();
		
		b.set(8, 32).iron();
		
		b.set(-8, 36).sili();
		
		b.set(16, 44).sili();

		b.set(-14, 10).sili();

		b.set(42, 32).rare();

		b.set(18, -46).rare();

		b.set(-18, -32).conveyorLoop();
		
		b.set(-44, -20).conveyorLoop();
		
		b.set(-40, 28).conveyorLoop();
	}
}
