/*
 * Building block holding the object that a Mine on top of it produces.
 */
using UnityEngine;

public class Mineral : BuildingBlock
{
	public GameObject produce;
}
