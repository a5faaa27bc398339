/*
 * A block type placed on grid cells. buildOn clones the prototype at the cell's current top height
 * and stacks it on the previous top block, and level sums levelIncrease down that chain.
 * Subclasses can override couldStackOn, which by default allows only an empty cell or a Truss, and
 * the link hook.
 */
using UnityEngine;

public class BuildingBlock : MonoBehaviour {
  public int levelIncrease;
  public int price = 100;

  public bool canSupportTruss = true;

  public BuildingBlock bottomBlock;

  public BuildingBlock buildOn(Cell cell) {
    Vector3 position = cell.position + cell.layer();
    BuildingBlock block = Instantiate(this, position, Quaternion.identity) as BuildingBlock;
    cell.block = block.stackOn(cell.block);
    return block;
  }

  public virtual bool couldStackOn(BuildingBlock bottomBlock) {
    return bottomBlock == null || bottomBlock is Truss;
  }

  protected BuildingBlock stackOn(BuildingBlock bottomBlock) {
    this.bottomBlock = bottomBlock;
    link(bottomBlock);
    return this;
  }

  protected virtual void link(BuildingBlock bottomBlock) {
  }

  public Texture2D texture() {
    Texture2D inMenu = Resources.Load(name + "Icon") as Texture2D;
    if (inMenu == null) {
      return Resources.Load("EmptyIcon") as Texture2D;
    }
    return inMenu;
  }

  public string text() {
    return string.Empty + price;
  }

  public Vector3 layer() {
    // Each level is two world units: a block with levelIncrease 1 resting on another with 1 is
    // level 2, giving an offset of 4 units up.
    return level() * Vector3.up * 2;
  }

  int level() {
    if (bottomBlock) {
      return levelIncrease + bottomBlock.level();
    }
    return levelIncrease;
  }
}
