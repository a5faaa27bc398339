/*
 * Spins the object about its local up axis at angularSpeed degrees per second.
 */
using UnityEngine;

public class PlanetRotation : MonoBehaviour {
    public float angularSpeed = 1f;

    void Update () {
        transform.Rotate (Vector3.up * Time.deltaTime * angularSpeed);
    }
}
