/*
 * On start, selects construction cell (0, 0) and has the Selection draw the grid points set in the
 * inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestGrid : MonoBehaviour {
	public Selection selection;
	public ConstructionLayer layer;
	
	public List<Vector3> grid = new List<Vector3>();

	void Start() {
		selection.select( layer.selectCell( 0, 0 ) );
		selection.drawGrid( grid );
	}
	
}
