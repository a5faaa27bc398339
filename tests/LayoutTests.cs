/*
 * Checks level layouts and the terrain grid. The tests cover a level script's deposits and
 * buildings, builder shapes such as a conveyor loop and an emitter's chasm ring, stacking heights,
 * and how ConstructionLayer snaps positions to cells, rounds heights, marks low cells and lists
 * grid points. top reads the block on a cell. terrainWithHeights gives a 100 × 45 × 100 terrain
 * whose height rises linearly along x from 0 to the full 45.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level layouts and the terrain grid.</summary>
public class LayoutTests : SceneTest {
  static BuildingBlock top(ConstructionLayer layer, int x, int z) {
    return layer.selectCell(x, z).block;
  }

  [Fact]
  public void levelScriptPlacesItsDepositsAndBuildings() {
    var level = Scenes.level("EuropaGreenLevel");
    Scene.Run(1);
    var layer = GameObject.FindWithTag("Terrain").GetComponent<ConstructionLayer>();
    Assert.Equal("Silicates(Clone)", top(layer, -14, -4).name);
    Assert.Equal("Iron(Clone)", top(layer, 10, -10).name);
    Assert.Equal("Coal(Clone)", top(layer, 12, 2).name);
    var port = top(layer, 0, 8);
    Assert.Equal("Spaceport(Clone)", port.name);
    Assert.Equal(new Vector3(0, 10, 8), port.transform.position);
    Assert.Equal(0, port.transform.eulerAngles.y, 2);
    Assert.Null(top(layer, 2, 8));
  }

  [Fact]
  public void conveyorLoopTurnsEachBeltTowardTheNext() {
    var layer = Scenes.terrain("SerapisTerrain");
    var builder = Scenes.builder(layer);
    builder.set(0, 0).conveyorLoop();
    // The loop visits eight cells two units apart, clockwise seen from above. Each belt faces the
    // next cell: east is 90, south 180, west 270 and north 0. The centre cell (2, -2) stays empty.
    int[,] cells = { { 0, 0 }, { 2, 0 }, { 4, 0 }, { 4, -2 }, { 4, -4 }, { 2, -4 }, { 0, -4 }, { 0, -2 } };
    float[] turns = { 90, 90, 180, 180, 270, 270, 0, 0 };
    for (int i = 0; i < 8; i++) {
      var belt = top(layer, cells[i, 0], cells[i, 1]);
      Assert.Equal("Conveyor(Clone)", belt.name);
      Assert.Equal(turns[i], belt.transform.eulerAngles.y, 2);
    }
    Assert.Null(top(layer, 2, -2));
  }

  [Fact]
  public void emitterLeavesSevenChasmsThatRefuseTrusses() {
    var layer = Scenes.terrain("SerapisTerrain");
    Scenes.builder(layer).set(0, 0).emitter();
    Assert.Equal("Emitter(Clone)", top(layer, 0, 0).name);
    // The chasms fill every cell in the two-unit ring around the emitter at (0, 0) except (2, 2).
    int[,] chasms = { { 2, 0 }, { 2, -2 }, { 0, -2 }, { -2, -2 }, { -2, 0 }, { -2, 2 }, { 0, 2 } };
    for (int i = 0; i < 7; i++) {
      var chasm = top(layer, chasms[i, 0], chasms[i, 1]);
      Assert.Equal("Chasm", chasm.name);
      Assert.False(chasm.canSupportTruss);
    }
    Assert.Null(top(layer, 2, 2));
  }

  [Fact]
  public void blocksStackTwoUnitsALevelAndAMineTakesItsDepositsProduce() {
    var layer = Scenes.terrain("SerapisTerrain");
    var builder = Scenes.builder(layer);
    builder.set(6, 6).iron();
    builder.mine();
    var mine = (Mine)top(layer, 6, 6);
    // The mine on the iron deposit is expected at y 12 while the cell's layer is at y 4. The built
    // mine's producer takes the iron mineral's produce, while the prototype's producer stays null.
    Assert.Equal(12, mine.transform.position.y, 3);
    Assert.Equal(((Mineral)builder.ironMineral).produce, mine.producer.produce);
    Assert.Null(((Mine)builder.minePrototype).producer.produce);
    Assert.Equal(4, layer.selectCell(6, 6).layer().y, 3);
  }

  static ConstructionLayer terrainWithHeights() {
    var layer = Scenes.terrain("SerapisTerrain");
    var data = new TerrainData { size = new Vector3(100, 45, 100) };
    var heights = new float[101, 101];
    for (int z = 0; z <= 100; z++) for (int x = 0; x <= 100; x++) heights[z, x] = x / 100f;
    data.SetHeights(0, 0, heights);
    layer.terrain.terrainData = data;
    return layer;
  }

  [Fact]
  public void cellsSnapToTheEvenGridWithHeightsRoundedUpToEven() {
    var layer = terrainWithHeights();
    // Snapping goes to the nearest even coordinate: -17.1 becomes -18, 3.4 becomes 4, 2.9 becomes
    // 2 and -3.4 becomes -4. The heights 16 and 22 are the even values the cells report.
    Cell cell = layer.selectCell(new Vector3(-17.1f, 0, 3.4f));
    Assert.Equal(new Vector3(-18, 16, 4), cell.position);
    Assert.Same(cell, layer.selectCell(-18, 4));
    Assert.Same(layer.selectCell(2, 0), layer.selectCell(new Vector3(2.9f, 0, 1)));
    Assert.Equal(22, layer.selectCell(-4, 0).position.y);
    Assert.Equal(-4, layer.selectCell(new Vector3(-3.4f, 0, 0)).position.x);
  }

  [Fact]
  public void lowCellsGetUnstableAndChasmBlockers() {
    var layer = terrainWithHeights();
    // With chasm threshold 2, the low-x end gets blockers: nothing at x -40, an Unstable block
    // that can still bear a truss at -44, and a Chasm that cannot at -50.
    layer.chasmThreshold = 2;
    Assert.Null(layer.selectCell(-40, 0).block);
    var unstable = layer.selectCell(-44, 0).block;
    Assert.Equal("Unstable", unstable.name);
    Assert.True(unstable.canSupportTruss);
    var chasm = layer.selectCell(-50, 0).block;
    Assert.Equal("Chasm", chasm.name);
    Assert.False(chasm.canSupportTruss);
  }

  [Fact]
  public void gridAroundGivesTheDiamondAndFullGridTheTerrain() {
    var layer = terrainWithHeights();
    // Every point must be less than 10 from (10, 20) in Manhattan distance. On the even grid that
    // allows distances 0, 2, 4, 6 and 8, giving 1 + 4 + 8 + 12 + 16 = 41 points. (16, 24) lies at
    // 6 + 4 = 10 and is excluded. The full grid has 51 points a side, every 2 units across 100.
    var grid = layer.gridAround(layer.selectCell(10, 20));
    Assert.Equal(41, grid.Count);
    Assert.Contains(new Vector3(18, 32, 20), grid);
    Assert.Contains(new Vector3(14, 30, 24), grid);
    Assert.DoesNotContain(grid, p => p.x == 16 && p.z == 24);
    Assert.All(grid, p => Assert.True(Mathf.Abs(p.x - 10) + Mathf.Abs(p.z - 20) < 10));
    Assert.Equal(51 * 51, layer.fullGrid().Count);
  }
}
