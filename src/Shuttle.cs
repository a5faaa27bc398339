/*
 * Loops between loading and shipping. When loading ends, a successful buyEverything starts
 * shipping; otherwise loading restarts. Shipping enables the trail and translates the shuttle at
 * 20 units per second each physics step. It then snaps the shuttle back to its start position and
 * rotation and starts loading again.
 */
using UnityEngine;

public class Shuttle : MonoBehaviour {
    public Period shipping;
    public Period loading;
    public TrailRenderer trail;
    public Buyer buyer;
    Vector3 shuttleStartPosition;
    Quaternion shuttleStartRotation;

    void Start () {
        shuttleStartPosition = transform.position;
        shuttleStartRotation = transform.rotation;

        loading.atTheEnd (() => {
            if (buyer.buyEverything ()) {
                ship ();
            } else {
                wait ();
            }
        });

        shipping.atTheEnd (() => {
            trail.enabled = false;
            transform.position = shuttleStartPosition;
            transform.rotation = shuttleStartRotation;
            wait ();
        });

        shipping.whileRunning (() => {
            transform.Translate (transform.up * 20 * Time.deltaTime);
        });

        wait ();
    }

    public void wait () {
        loading.start ();
    }

    void ship () {
        trail.enabled = true;
        shipping.start ();
    }
}
