/*
 * Mission condition that counts, every frequency seconds, the objects tagged Building whose names
 * start with buildingId. The count starts at minimum, so satisfied is false before the first poll;
 * it turns true once fewer than minimum remain.
 */
using UnityEngine;
using System.Linq;

public class ProtectBuildingCondition : MissionCondition {
    public string buildingId;
    public string buildingName;
    public int minimum = 1;
    public float frequency = 3f;

    int buildingsCount;
    Delay delay;

    void Start () {
        buildingsCount = minimum;

        delay = gameObject.AddComponent<SystemDelay> ();
        delay.repeat (frequency, delegate {
            buildingsCount = GameObject.FindGameObjectsWithTag ("Building")
                .Where (b => b.name.StartsWith (buildingId)).Count ();
		});
	}

    public override bool satisfied () {
        return buildingsCount < minimum;
    }

    public override string text () {
        return buildingsCount.ToString ();
    }

    public override string description () {
        return "Protect the " + buildingName;
    }
}
