/*
 * Mission condition that is met once no object tagged Nest has a name starting with buildingId.
 * The count starts at 1 so the condition is unmet before the first recount. A SystemDelay redoes
 * the count every frequency seconds.
 */
using System.Linq;
using UnityEngine;

public class DestroyBuildingCondition : MissionCondition {

	public string buildingId;
	public string buildingName;
	public float frequency = 3;
	private int buildingsCount;
	private Delay delay;
	
	// Use this for initialization
	void Start () {
		buildingsCount = 1;
		delay = gameObject.AddComponent<SystemDelay>();
		delay.repeat(frequency, () => {
			buildingsCount = (from b in GameObject.FindGameObjectsWithTag("Nest")
							  where b.name.StartsWith(buildingId)
							 	select b).Count();
		});
	}
	
	public override bool satisfied() {
		return buildingsCount <= 0;
	}
	
	public override string text() {
		return "";
	}
	
	public override string description() {
		return "Destroy the " + buildingName;
	}
}
