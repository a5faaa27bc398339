/*
 * One grid cell at a fixed world position, holding a stack of blocks with the topmost last. The
 * block property prunes destroyed blocks before reading or adding, so a block destroyed elsewhere
 * drops out of the stack on the next access.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cell {
  List<BuildingBlock> blocks = new List<BuildingBlock>();

  public Vector3 position;

  public Cell(int x, int y, int z) {
    position = new Vector3(x, y, z);
  }

  public BuildingBlock block {
    get {
      blocks.RemoveAll(delegate(BuildingBlock block) { return block == null; });
      if (blocks.Count == 0) {
        return null;
      }
      return blocks[blocks.Count - 1];
    }
    set {
      blocks.RemoveAll(delegate(BuildingBlock block) { return block == null; });
      blocks.Add(value);
    }
  }

  public bool destroy() {
    if (block == null) {
      return false;
    }
    // Minerals are permanent: destroy refuses them as well as an empty cell, returning false.
    if (block is Mineral) {
      return false;
    }
    BuildingBlock toDestroy = block;
    block = block.bottomBlock;
    Object.Destroy(toDestroy.gameObject);
    return true;
  }

  public Cell north() {
    // Turns only the top block: south is 0 degrees, west 90, north 180 and east 270 about the
    // vertical axis.
    rotateContent(0, 180, 0);
    return this;
  }

  public Cell east() {
    rotateContent(0, 270, 0);
    return this;
  }

  public Cell south() {
    rotateContent(0, 0, 0);
    return this;
  }

  public Cell west() {
    rotateContent(0, 90, 0);
    return this;
  }

  public Vector3 layer() {
    if (block) {
      return block.layer();
    }
    return Vector3.zero;
  }

  void rotateContent(int x, int y, int z) {
    if (block == null) {
      return;
    }
    block.transform.rotation = Quaternion.identity;
    block.transform.Rotate(x, y, z);
  }
}
