/*
 * On start, places two each of rare, iron, coal and sili deposits, plus one port, through the
 * Builder.
 */
using UnityEngine;

public class TindrCraterLevel : MonoBehaviour {
	public Builder b;
	
	void Start() {		
		b.set(-2, 6).rare();
		b.set(6, 2).rare();
		
		b.set(-28, 36).iron();
		b.set(-36, 30).iron();
		
		b.set(10, -40).coal();
		b.set(-4, -36).coal();
		
		b.set(6, 34).sili();
		b.set(22, 36).sili();
		
		b.set(-30, 6).port();
	}
}
