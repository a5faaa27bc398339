using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class GridVisualizer : MonoBehaviour {
	private ConstructionLayer layer;

	void OnDrawGizmosSelected() {
		if (layer == null) layer = GetComponent<ConstructionLayer>();
		// Cells are coloured green, yellow below unstableThreshold, and red below chasmThreshold;
		// the later check wins.
		foreach (Vector3 grid in layer.fullGrid()) {
			Gizmos.color = new Color(0.5f, 1, 0.5f, 0.5f);
			if (grid.y < layer.unstableThreshold) Gizmos.color = new Color(1, 1, 0.5f, 0.5f);
			if (grid.y < layer.chasmThreshold) Gizmos.color = new Color(1, 0.25f, 0.25f, 0.5f);
			Gizmos.DrawCube(grid, new Vector3(1,1,1));
		}
	}
}
