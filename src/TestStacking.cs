/*
 * Builds a truss on cell (20, 20), throws if the cell's layer then differs from the truss's layer,
 * and stacks a roller on the same cell.
 */
using UnityEngine;
using System;

public class TestStacking : MonoBehaviour {
	public ConstructionLayer layer;
	
	public BuildingBlock truss;
	public BuildingBlock roller;

	void Start() {
		Cell cell = layer.selectCell( 20, 20 );
		truss.buildOn( cell );

		if( cell.layer() != truss.layer() ) {
			throw new Exception( "Cell layer "+ cell.layer() +" should be the same as truss layer "+ truss.layer() );
		}
		
		roller.buildOn( cell );
	}
	
	
}
