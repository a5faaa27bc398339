/*
 * On start, places a loop, iron, coal, sili and rare deposits, a robo chained with south() and a
 * port chained with north().
 */
using UnityEngine;

public class ValhallaRimLevel : MonoBehaviour {
	public Builder b;
	void Start() {
		b.set(32, -18).loop();

		b.set(-20, -22).iron();
		b.set(-32, 30).iron();

		b.set(16, 28).coal();
		b.set(-42, 12).coal();

		b.set(4, 2).sili();
		b.set(44, 8).sili();

		b.set(-26, 40).rare();

		b.set(36, -14).robo().south();
		b.set(34, -26).port().north();
	}
}
