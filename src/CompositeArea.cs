/*
 * Delegates to randomly chosen sub-areas, allowing twice as many attempts as there are areas. With
 * three areas it tries up to six times, possibly on the same area repeatedly, and stops at the
 * first success.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompositeArea : CellArea {
  public List<CellArea> areas = new List<CellArea>();

  public override bool randomCell(CellAction action) {
    if (areas.Count == 0) {
      return false;
    }
    return attemptActionOnRandomCell(action, areas.Count * 2);
  }

  private bool attemptActionOnRandomCell(CellAction action, int availableAttempts) {
    if (availableAttempts <= 0) {
      return false;
    }
    CellArea area = areas[Random.Range(0, areas.Count)];
    bool success = area.randomCell(action);
    if (!success) {
      return attemptActionOnRandomCell(action, --availableAttempts);
    }
    return true;
  }
}
