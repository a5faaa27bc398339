/*
 * Lays out the level at start through chained Builder calls at fixed coordinates.
 */
using UnityEngine;

public class PrometheusCoreLevel : MonoBehaviour {
    public Builder b;

    void Start() {
		b.set (12, -10).coal();
		b.set (0, 22).iron();
		b.set (-6, 24).iron();
		b.set (-22, 10).sili();
		b.set (-22, 6).conveyorLoop();
	}
}
