/*
 * Shifts the object once at start by up to 20 units in x and z, keeping its height.
 */
using UnityEngine;

public class RandomDummy : MonoBehaviour {
    void Start () {
        reposition ();
    }

    void reposition () {
        var x = Random.Range (-20f, 20f);
        var z = Random.Range (-20f, 20f);
        var position = transform.position;
        position.x += x;
        position.z += z;
        transform.position = position;
    }
}
