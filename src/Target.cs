/*
 * Finds and holds one target for its object through a TargetingDirector, adding a GlobalTargeting
 * director and a SystemDelay when none are assigned. While no target is held, Update asks for one
 * at most once per second, and the delay clears the waiting flag. apply, condition and inRange act
 * only while a target is held. release hands the target back to the director and clears it, which
 * also happens when the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Target : MonoBehaviour {
    public delegate void TargetAction (GameObject target);
    public delegate bool TargetMatcher (GameObject target);

    public List<string> targetTags = new List<string> ();
    public Delay delay;
    public TargetingDirector targeting;

    GameObject target;
    bool waiting;

    void Start () {
		if (targeting == null) {
			targeting = gameObject.AddComponent<GlobalTargeting>();
		}
        if (delay == null) {
            delay = gameObject.AddComponent<SystemDelay> ();
        }
    }

    void Update () {
        if (target == null) {
            if (waiting)
                return;
            target = targeting.selectTarget (transform.position, targetTags);
            // The flag is set even when selection returns null, so an empty search is not repeated
            // every frame.
            waiting = true;
            delay.wait (1f, delegate {
                waiting = false;
            });
        }
    }

    public void apply (TargetAction action) {
        if (target != null)
            action (target);
    }

    public bool condition (TargetMatcher matcher) {
        if (target != null)
            return matcher (target);
        return false;
    }

    public bool inRange () {
        if (target != null)
            return targeting.inRange (transform.position, target);
        return false;
    }

    public void release () {
        if (target != null) {
            targeting.release (target);
            target = null;
        }
    }

    void OnDestroy () {
        release ();
    }
}
