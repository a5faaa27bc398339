/*
 * Default targeting component: it selects no target and reports nothing in range, and proposing or
 * releasing prey does nothing, until a subclass overrides these virtual methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetingDirector : MonoBehaviour {
	public virtual GameObject selectTarget( Vector3 hunterPosition, List<string> tagsOfInterest ) {
		return null;
	}
	public virtual void propose( GameObject prey ) {}
	public virtual void release( GameObject prey ) {}
	public virtual bool inRange( Vector3 hunterPosition, GameObject target ) {
		return false;
	}
}
