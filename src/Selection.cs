/*
 * Holds the player's build cursor: the selected cell and the building block chosen for it.
 * Selecting a cell or a block, and any wallet balance change, recolors the highlighter green or
 * red. The colour follows canBuild, which needs a block and a cell, enough money, and a block that
 * can stack on the cell. build, destroy and direct act on the selected cell. drawGrid replaces the
 * set of grid markers and tints each one by its height relative to this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Selection : MonoBehaviour {
    static float gridColorGradient = 0.5f;

    public Transform highlighter;
    public Wallet playerMoney;
    BuildingBlock selectedBlock;
    Cell cell;
    public Transform gridElement;
    Vector2 position = new Vector2 (0f, 0f);
    List<Transform> grid = new List<Transform> ();

    void Start () {
        // Recolors on every balance change, since affordability is part of canBuild.
        playerMoney.onBalanceChange (updateHighlighterColor);
    }

    public void select (Cell cell) {
        this.cell = cell;
        updateHighlighterColor ();
        transform.position = cell.position;
    }

    public void drawGrid(List<Vector3> positions){
        // Reading renderer.material gives each marker its own material copy, which is destroyed
        // here along with the marker.
        foreach(var e in grid) {
            cleanupMaterial(e);
            Destroy(e.gameObject);
        }
        grid.Clear();
        foreach(var position in positions) {
            Transform element = Instantiate(gridElement, position, Quaternion.identity) as Transform;
            updateGridElementColor(element);
            grid.Add(element);
        }
    }

    void cleanupMaterial(Transform element) {
        foreach(var renderer in element.GetComponentsInChildren<Renderer>())
            Destroy(renderer.material);
    }

    void updateGridElementColor(Transform element) {
        // A marker 4 units above gives relativeHeight 2: red 1, green 0, blue 0, alpha 1. A marker
        // level with the selection gives green 1 at alpha 0.3. A marker 4 units below gives blue 1
        // at alpha 0.3. Green stays 1 anywhere within 2 units up or down.
        var relativeHeight = (element.position.y - transform.position.y) * gridColorGradient;
        var red = Mathf.Clamp(relativeHeight, 0, 1);
        var green = 2 - Mathf.Clamp(Mathf.Abs(relativeHeight), 1, 2);
        var blue = Mathf.Abs (Mathf.Clamp(relativeHeight, -1, 0));
        var alpha = Mathf.Clamp(red, 0.3f, 1f);

        foreach(var renderer in element.GetComponentsInChildren<Renderer>()) {
            var color = renderer.material.color;
            color.r = red;
            color.g = green;
            color.b = blue;
            color.a = alpha;
            renderer.material.color = color;
        }
    }

    public void use (BuildingBlock block) {
        selectedBlock = block;
        updateHighlighterColor ();
    }

    public void clear () {
        if (cell == null)
            return;

        // Parks the cursor at height 100 instead of disabling it; the null cell is what makes
        // later actions return early.
        transform.position = new Vector3 (0, 100, 0);
        cell = null;
    }

    public void build () {
        if (cell == null)
            return;
        if (selectedBlock == null)
            return;
        // Rechecked because the money or the cell may have changed since the highlighter was
        // colored.
        if (canBuild ()) {
            audio.Play ();
            selectedBlock.buildOn (cell);
            playerMoney.debit (selectedBlock.price);
        }
    }

    public void destroy () {
        if (cell == null)
            return;

        // The sound plays only when cell.destroy returns true.
        if (cell.destroy ()) {
            audio.Play ();
        }
    }

    public void direct (Direction direction) {
        if (cell == null)
            return;

        if (direction == Direction.North)
            cell.north ();
        if (direction == Direction.East)
            cell.east ();
        if (direction == Direction.South)
            cell.south ();
        if (direction == Direction.West)
            cell.west ();
    }

    public void direct (Vector2 position) {
        // this.position is never reassigned from the origin, so only the signs of the argument
        // choose the direction: (3, 2) is East and (-1, 4) is North. Points on either axis match
        // no branch and do nothing.
        Vector2 relativePosition = position - this.position;
        if (relativePosition.x > 0 && relativePosition.y > 0)
            direct (Direction.East);
        if (relativePosition.x < 0 && relativePosition.y > 0)
            direct (Direction.North);
        if (relativePosition.x < 0 && relativePosition.y < 0)
            direct (Direction.West);
        if (relativePosition.x > 0 && relativePosition.y < 0)
            direct (Direction.South);
    }

    public Texture2D texture () {
        if (selectedBlock == null)
            return Resources.Load ("EmptyIcon") as Texture2D;
        return selectedBlock.texture ();
    }

    public string text () {
        if (selectedBlock == null)
            return string.Empty;

        return selectedBlock.text ();
    }

    void updateHighlighterColor () {
        if (canBuild ()) {
            highlighter.GetComponentInChildren<Renderer> ().material.color = Color.green;
        } else {
            highlighter.GetComponentInChildren<Renderer> ().material.color = Color.red;
        }
    }

    bool canBuild () {
        return selectedBlock != null && cell != null && canPay () && selectedBlock.couldStackOn (cell.block);
    }

    bool canPay () {
        // Blocks carrying an ExpendableRocket component are checked with couldPayOnTrust instead
        // of couldPay.
        if (selectedBlock.GetComponent<ExpendableRocket> ()) {
            return playerMoney.couldPayOnTrust (selectedBlock.price);
        }
        return playerMoney.couldPay (selectedBlock.price);
    }
}
