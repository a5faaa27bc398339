/*
 * A truss can stack when there is no block below, or on any block whose canSupportTruss is set.
 */
using UnityEngine;

public class Truss : BuildingBlock {
	
	public override bool couldStackOn( BuildingBlock bottomBlock ) {
		return bottomBlock == null || bottomBlock.canSupportTruss;
	}

}
