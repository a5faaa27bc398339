/*
 * Base for areas that run an action on a random cell, with the action's bool reporting success.
 */
using UnityEngine;

public abstract class CellArea : MonoBehaviour {

  public delegate bool CellAction(Cell cell);
    
  abstract public bool randomCell(CellAction action);
}
