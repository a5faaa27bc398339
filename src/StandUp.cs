/*
 * Eases the rotation toward identity each physics step, so a tilted object rights itself
 * gradually.
 */
using UnityEngine;

public class StandUp : MonoBehaviour {
	Quaternion upRotation = Quaternion.identity;
	public float speed = 2f;

    void FixedUpdate () {
        transform.rotation = Quaternion.Slerp (transform.rotation, upRotation, Time.deltaTime * speed);
    }
}
