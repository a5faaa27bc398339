/*
 * Hands out targets one at a time. A picked object moves from available to assigned so no second
 * caller gets it, add ignores objects already assigned, and release returns an object to the
 * available pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Preys {
    HashSet<GameObject> available = new HashSet<GameObject> ();
    HashSet<GameObject> assigned = new HashSet<GameObject> ();

    public void add (GameObject gameObject) {
        if (assigned.Contains (gameObject))
            return;
        available.Add (gameObject);
    }

    public GameObject pick () {
        if (available.Count == 0)
            return null;
        var target = available.First ();
        available.Remove (target);
        assigned.Add (target);
        return target;
    }

    public void release (GameObject gameObject) {
        assigned.Remove (gameObject);
        available.Add (gameObject);
    }
}
