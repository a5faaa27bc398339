/*
 * Stacks only on a Mineral and, when linked to one, makes its producer produce that mineral's
 * produce object.
 */
using UnityEngine;

public class Mine : BuildingBlock
{
	public PayloadFactory producer;

	public override bool couldStackOn(BuildingBlock bottomBlock)
	{
		return bottomBlock is Mineral;
	}

	protected override void link(BuildingBlock bottomBlock)
	{
		if (bottomBlock is Mineral)
		{
			this.producer.produce = (bottomBlock as Mineral).produce;
		}
	}
}
