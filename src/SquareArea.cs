/*
 * Picks random cells within a square of the given side centered on this object. The construction
 * layer is taken from the object tagged Terrain when none is assigned. randomCell tries the action
 * on up to 10 random cells and returns true at the first success, or false if all attempts fail.
 */
using UnityEngine;

public class SquareArea : CellArea {
    public float side;
    public ConstructionLayer cells;

    void Start () {
        if (!cells) {
            cells = GameObject.FindWithTag ("Terrain").GetComponent<ConstructionLayer> ();
        }
    }

    public override bool randomCell (CellAction action) {
        return attemptActionOnRandomCell (action, 10);
    }

    bool attemptActionOnRandomCell (CellAction action, int availableAttempts) {
        if (availableAttempts <= 0)
            return false;

        var cellPosition = new Vector3 (transform.position.x + variation (), 0, transform.position.z + variation ());
        var cell = cells.selectCell (cellPosition);
        bool success = action (cell);
        if (!success) {
            return attemptActionOnRandomCell (action, availableAttempts -= 1);
        }
        return true;
    }

    float variation () {
        return Random.Range (-1f * side / 2, side / 2);
    }
}
