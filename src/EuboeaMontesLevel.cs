/*
 * On Start, the Builder places one coal, iron, sili and rare deposit and one conveyorLoop at fixed
 * positions.
 */
using UnityEngine;

public class EuboeaMontesLevel : MonoBehaviour {

	public Builder b;
	
	// Use this for initialization
	void Start () {
		b.set(-4, -28).coal();		

		b.set(-16, -18).iron();
		
		b.set(28, -18).sili();
		
		b.set(8, 28).rare();

		b.set(14, -18).conveyorLoop();
	}
	
}
