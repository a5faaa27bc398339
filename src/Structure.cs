/*
 * Each hit lowers hits, stopping at zero. The next Update at zero spawns the explosion, destroys
 * the object and removes the effect 5 seconds later.
 */
using UnityEngine;

public class Structure : MonoBehaviour {
    public GameObject explosion;
    public int hits = 5;

    void Update () {
        if (hits <= 0) {
            boom ();
        }
    }

    public void hit () {
        if (hits > 0) {
            hits--;
        }
    }

    public void boom () {
        var effect = Instantiate (explosion, transform.position, transform.rotation);
        Destroy (gameObject);
        Destroy (effect, 5f);
    }
}
