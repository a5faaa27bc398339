/*
 * Maps the terrain to a grid of two-unit cells, created on first use and cached by their
 * coordinates. Each cell's height is the terrain height rounded up to an even number, and cells
 * below the thresholds start with marker blocks named Unstable or Chasm. grid lists snapped
 * positions in a diamond around a centre.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionLayer : MonoBehaviour {
  Dictionary<string, Cell> cells = new Dictionary<string, Cell>();

  public Terrain terrain;
  public int chasmThreshold = 0;
  public int unstableThreshold = 5;

  public Cell selectCell(Vector3 position) {
    return selectCell(snapOn(position.x), snapOn(position.z));
  }

  public Cell selectCell(int hor, int ver) {
    Cell cell = null;
    if (cells.ContainsKey(cellKey(hor, ver))) {
      cell = cells[cellKey(hor, ver)];
    } else {
      cell = createCell(hor, ver);
    }

    cells[cellKey(hor, ver)] = cell;
    return cell;
  }

  public List<Vector3> gridAround(Cell cell) {
      float hor = cell.position.x;
      float ver = cell.position.z;
      return grid(hor, ver, -8, 8, 10);
  }

  public List<Vector3> fullGrid() {
      Vector3 terrainSize = terrain.terrainData.size;
      return grid(0, 0, Mathf.CeilToInt(terrainSize.x/-2), Mathf.CeilToInt(terrainSize.x/2), 10000);
  }

  Cell createCell(int hor, int ver) {
    Cell cell = new Cell(hor, height(hor, ver), ver);

    // With the defaults 5 and 0, a cell at height 4 gets only Unstable, while one at -2 gets
    // Unstable with Chasm on top.
    if (cell.position.y < unstableThreshold) {
      cell.block = unstableBlock();
    }

    if (cell.position.y < chasmThreshold) {
      cell.block = chasmBlock();
    }

    return cell;
  }

  BuildingBlock unstableBlock() {
    GameObject gameObject = new GameObject("Unstable");
    return gameObject.AddComponent<BuildingBlock>();
  }

  BuildingBlock chasmBlock() {
    GameObject gameObject = new GameObject("Chasm");
    var block = gameObject.AddComponent<BuildingBlock>();
    block.canSupportTruss = false;
    return block;
  }

  List<Vector3> grid(float x, float z, int lowerBound, int higherBound, int range) {
     List<Vector3> positions = new List<Vector3>();
        for (int hor = lowerBound; hor <= higherBound; hor += 2) {
          for (int ver = lowerBound; ver <= higherBound; ver += 2) {
            // Keeps offsets whose |hor|+|ver| is below range: for gridAround's range 10 with
            // bounds -8..8, (4,4) is kept but (6,4) is not.
            if (Mathf.Abs(hor) + Mathf.Abs(ver) < range) {
              int horPosition = snapOn(x + hor);
              int verPosition = snapOn(z + ver);
              positions.Add(new Vector3(horPosition, height(horPosition, verPosition), verPosition));
            }  
          }
        }
        return positions;
  }

  int height(int hor, int ver) {
    int height = Mathf.CeilToInt(terrain.SampleHeight(new Vector3(hor, 0, ver)));
    // An odd result moves up, so 3.2 gives 4 and 4.5 gives 6.
    if (height % 2 != 0) {
      height++;
    }
    return height;
  }

  int snapOn(float x) {
    int cellSize = 2;
    // In C# the result of % keeps the sign of x, so 3.4 snaps to 4, 2.6 to 2 and -3.4 to -4.
    float rest = x % cellSize;
    if (Mathf.Abs(rest) > 1) {
      return Mathf.RoundToInt(x - rest + cellSize * Mathf.Sign(rest));
    }
    return Mathf.RoundToInt(x - rest);
  }

  string cellKey(int hor, int ver) {
    return hor + " " + ver;
  }
}
