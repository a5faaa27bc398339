/*
 * Lays out the level at start through chained Builder calls at fixed coordinates; the first call
 * also applies south to the result of port.
 */
using UnityEngine;

public class SerapisLevel : MonoBehaviour {
    public Builder b;

    void Start() {
		b.set (30, 28).port().south ();
        b.set (16, 40).iron ();
        b.set (28, 4).iron ();
        b.set (2, -30).iron ();
        b.set (-12, -10).rare ();
        b.set (-40, -16).rare ();
        b.set (-14, 38).sili ();
        b.set (4, 32).sili ();
        b.set (28, -30).sili ();
        b.set (42, -24).sili ();
        b.set (-22, -32).coal ();
        b.set (40, -32).coal ();
        b.set (48, 30).coal ();
        b.set (42, -42).loop ();
        b.set (-40, 0).emitter ();

    }

}
