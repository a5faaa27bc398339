/*
 * Each frame, turns this object so that it shares targetCamera's forward and up directions.
 */
using UnityEngine;

public class FaceCamera : MonoBehaviour {
	
	public Camera targetCamera;

	void Update () {
		transform.LookAt(transform.position + targetCamera.transform.rotation * Vector3.forward,
		                 targetCamera.transform.rotation * Vector3.up);
	}

}
