/*
 * Fluent helper that level scripts use to place blocks on the construction grid. set chooses a
 * cell coordinate, the direction methods step it by one two-unit cell, and the block methods
 * instantiate a prototype on the selected cell and return that Cell so it can be rotated. The
 * position persists between calls, so each placement depends on the earlier moves.
 */
using UnityEngine;

public class Builder : MonoBehaviour {
  public ConstructionLayer constructionLayer;
  public BuildingBlock coalMineral;
  public BuildingBlock ironMineral;
  public BuildingBlock silicatesMineral;
  public BuildingBlock rareEarthsMineral;
  public BuildingBlock minePrototype;
  public BuildingBlock conveyorPrototype;
  public BuildingBlock splitterPrototype;
  public BuildingBlock spaceportPrototype;
  public BuildingBlock cradlePrototype;
  public BuildingBlock millPrototype;
  public BuildingBlock furnacePrototype;
  public BuildingBlock armoryPrototype;
  public BuildingBlock assemblerPrototype;
  public BuildingBlock triangulatorPrototype;
  public BuildingBlock emitterPrototype;

  class Position {
    public int x, y;

    public Position(int x, int y) {
      this.x = x;
      this.y = y;
    }
  }

  Position position = new Position(0, 0);

  void Awake() {
    // Falls back to the object tagged Terrain when no layer is assigned in the inspector.
    if (!constructionLayer) {
      constructionLayer = GameObject.FindWithTag("Terrain").GetComponent<ConstructionLayer>();
    }
  }

  public Builder @set(int x, int y) {
    position = new Position(x, y);
    return this;
  }

  public Builder east() {
    // East lowers x and west raises it; north lowers y and south raises it, each by the two-unit
    // cell size.
    position.x -= 2;
    return this;
  }

  public Builder west() {
    position.x += 2;
    return this;
  }

  public Builder north() {
    position.y -= 2;
    return this;
  }

  public Builder south() {
    position.y += 2;
    return this;
  }

  public Cell coal() {
    return build(coalMineral);
  }

  public Cell iron() {
    return build(ironMineral);
  }

  public Cell sili() {
    return build(silicatesMineral);
  }

  public Cell rare() {
    return build(rareEarthsMineral);
  }

  public Cell mine() {
    return build(minePrototype);
  }

  public Cell conv() {
    return build(conveyorPrototype);
  }

  public Cell split() {
    return build(splitterPrototype);
  }

  public Cell port() {
    return build(spaceportPrototype);
  }

  public Cell crad() {
    return build(cradlePrototype);
  }

  public Cell furn() {
    return build(furnacePrototype);
  }

  public Cell mill() {
    return build(millPrototype);
  }

  public Cell robo() {
    return build(armoryPrototype);
  }

  public Cell onion() {
    return build(triangulatorPrototype);
  }

  /// <summary>
  /// Places eight conveyors around a square, each turned to follow the loop: starting from (0,0)
  /// they sit at (0,0), (2,0), (4,0), (4,-2), (4,-4), (2,-4), (0,-4) and (0,-2), and the builder
  /// ends at (0,-2).
  /// </summary>
  public void conveyorLoop() {
    conv().west();
    west().conv().west();
    west().conv().north();
    north().conv().north();
    north().conv().east();
    east().conv().east();
    east().conv().south();
    south().conv().south();
  }

  public void loop() {
    conveyorLoop();
  }

  /// <summary>
  /// Builds the emitter, then marks seven of its eight neighbouring cells as chasm, which cannot
  /// support a truss. These blocks go straight onto the cell without buildOn, so they are neither
  /// positioned nor stacked.
  /// </summary>
  public void emitter() {
    build(emitterPrototype);
    west();
    select().block = chasmBlock();
    north();
    select().block = chasmBlock();
    east();
    select().block = chasmBlock();
    east();
    select().block = chasmBlock();
    south();
    select().block = chasmBlock();
    south();
    select().block = chasmBlock();
    west();
    select().block = chasmBlock();
  }

  Cell build(BuildingBlock block) {
    Cell cell = select();
    block.buildOn(cell);
    return cell;
  }

  Cell select() {
    return constructionLayer.selectCell(position.x, position.y);
  }

  BuildingBlock chasmBlock() {
    GameObject gameObject = new GameObject("Chasm");
    var block = gameObject.AddComponent<BuildingBlock>();
    block.canSupportTruss = false;
    return block;
  }
}
