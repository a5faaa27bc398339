/*
 * On start, places a small test map through the Builder: three coal, three iron, one rare and two
 * sili deposits.
 */
using UnityEngine;

public class TestLevel : MonoBehaviour {
	public Builder b;
	
	void Start() {
		b.set( 8, -8 ).coal();
		b.set( 12, -12 ).coal();
		b.set( 14, -14 ).coal();
		
		b.set( -12, -2 ).iron();
		b.set( -16, -4 ).iron();
		b.set( -16, -6 ).iron();

		b.set( 2, 10 ).rare();
		
		b.set( 8, 8 ).sili();
		b.set( 10, 8 ).sili();
	}
}
