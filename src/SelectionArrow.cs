/*
 * Builds on the selected cell, turns it toward direction, then clears the selection.
 */
using UnityEngine;

public class SelectionArrow : MonoBehaviour {
    public Selection selection;
    public Direction direction;

    public void build () {
        selection.build ();
        selection.direct (direction);
        selection.clear ();
    }
}
