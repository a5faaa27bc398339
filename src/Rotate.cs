/*
 * Spins the object about axis in local space at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public float speed = 180f;
    public Vector3 axis = Vector3.forward;

    void Update () {
        transform.Rotate (axis * Time.deltaTime * speed);
    }
}
