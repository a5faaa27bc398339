/*
 * Shows the base mesh at start only when the block stands directly on the ground, with no block
 * beneath it.
 */
using UnityEngine;

public class Basement : MonoBehaviour {
  public BuildingBlock block;
  public GameObject baseMesh;

  void Start() {
    if (block.bottomBlock == null) {
      baseMesh.SetActive(true);
    }
  }
}
