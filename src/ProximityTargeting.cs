/*
 * Targets whatever is inside this object's trigger. An entering collider's root object is tracked
 * when its tag is in tags, and it is dropped on exit. selectTarget ignores the hunter position and
 * returns the first tracked object that still exists and has a tag of interest.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ProximityTargeting : TargetingDirector {
    public  List<string> tags = new List<string>();
    List<GameObject> targets = new List<GameObject>();

    public override GameObject selectTarget (Vector3 hunterPosition, List<string> tagsOfInterest) {
        foreach (var target in targets) {
            if (target && tagsOfInterest.Contains (target.tag)) {
                return target;
            }
        }
        return null;
    }

    void OnTriggerEnter (Collider collider) {
        var gameObject = collider.transform.root.gameObject;
        var tag = gameObject.tag;
        if (tags.Contains (tag)) {
            // A root entering through several colliders is added once per collider, and each exit
            // removes one entry.
            targets.Add (gameObject);
        }
    }

    void OnTriggerExit (Collider collider) {
        targets.Remove (collider.transform.root.gameObject);
    }

    public override bool inRange (Vector3 hunterPosition, GameObject target) {
        return targets.Contains (target);
    }
}
