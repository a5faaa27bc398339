/*
 * On start, places two loops and two each of iron, sili and coal deposits at fixed coordinates
 * through the Builder.
 */
using UnityEngine;

public class TiamatSulcusLevel : MonoBehaviour {
	public Builder b;
	
	void Start() {
		b.set(34, 10).loop();
		b.set(40, 10).loop();
		
		b.set(38, 20).iron();
		
		b.set(-38, -38).iron();
		
		b.set(32, -10).sili();
		b.set(42, -10).sili();
		
		b.set(10, 0).coal();
		b.set(-12, -20).coal();
	}
}
