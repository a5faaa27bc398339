/*
 * Sends bodies entering the trigger alternately to two sides, pushing one group along this
 * object's right axis and the other the opposite way. pull applies force in proportion to how far
 * the body's velocity along that direction falls short of speed. With speed 2 and traction 10, a
 * body moving at 0.5 that way gets a force of 15, and a body already faster than speed is braked.
 */
using UnityEngine;
using System.Collections.Generic;

public class Splitter : MonoBehaviour {
    public float speed = 2f;
    public float traction = 10f;
    bool nextIsRight;
    HashSet<Rigidbody> left = new HashSet<Rigidbody> ();
    HashSet<Rigidbody> right = new HashSet<Rigidbody> ();

    void OnTriggerEnter (Collider collider) {
        if (nextIsRight) {
            right.Add (collider.attachedRigidbody);
        } else {
            left.Add (collider.attachedRigidbody);
        }
        nextIsRight = !nextIsRight;
    }

    void OnTriggerExit (Collider collider) {
        left.Remove (collider.attachedRigidbody);
        right.Remove (collider.attachedRigidbody);
    }

    void FixedUpdate () {
        foreach (var body in right) {
            if(body)
                pull (body, transform.right);
        }
        foreach (var body in left) {
            if(body)
                pull (body, -transform.right);
        }
    }

    void pull (Rigidbody body, Vector3 direction) {
        body.AddForce (direction * traction * (speed - Vector3.Dot (body.velocity, direction)));
    }
}
