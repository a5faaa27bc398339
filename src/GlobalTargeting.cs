using UnityEngine;
using System.Collections.Generic;

/*
 * Concrete implementation of a targeting strategy, it aims every target found in the sky.
 */

public class GlobalTargeting : TargetingDirector {

	/// <summary>
	/// Position is ignored: the first tag in list order with any match wins, so order sets
	/// priority.
	/// </summary>
	public override GameObject selectTarget (Vector3 hunterPosition, List<string> tagsOfInterest)
	{
		foreach (string tag in tagsOfInterest) {
			GameObject target = GameObject.FindWithTag(tag); 
			if (target) {
				return target;
			}
		}
		return null;
	}

	public override bool inRange (Vector3 hunterPosition, GameObject target)
	{
		// Every target is always in range, whatever the distance.
		return true;
	}
}
