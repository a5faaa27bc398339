/*
 * Passes a targeting director on to this object's Target component.
 */
using UnityEngine;

public class Hunter : MonoBehaviour
{
	public Target target;

	public virtual void followInstructionsOf(TargetingDirector targeting)
	{
		this.target.targeting = targeting;
	}
}
