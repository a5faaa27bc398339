/*
 * On start, lays out rare, coal and iron deposits, mines, conveyors and conveyor loops, a crad and
 * a port through the Builder; some calls chain on the Builder without a new set, and one mine
 * shares the coordinates of a coal deposit.
 */
using UnityEngine;

public class UlyssesMonsLevel : MonoBehaviour {
	public Builder b;

	void Start() {
		b.set( 2, -6 ).rare();
		b.mine().east();

		b.set( -4, -4 ).conveyorLoop();
		b.set( 0, 0 ).crad();
		b.set( 2, 0 ).conv().east();
		b.set( 0, 2 ).conv();

		b.set( -30, 30 ).port();


		b.set( -34, -32 ).coal();
		b.set( -28, -36 ).coal();
		b.set( -26, -18 ).coal();


		b.set( -26, -18 ).mine().east();
		b.east().conv().east();
		b.set( -34, -14 ).conveyorLoop();

		b.set( 32, -6 ).iron();
		b.mine().east();
		b.set( 34, -8 ).iron();

		b.set( 24, -6 ).conveyorLoop();
	}
}
