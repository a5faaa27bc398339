/*
 * Pulses the intensity of the Lights found under this object in Awake between low and high by the
 * square of a sine. It restores low when disabled, and it starts disabled, so another component
 * must enable it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CyclicLightDimming : MonoBehaviour {

	public float low = 0;
	public float high = 10;
	private float range;
	private float angle = 0;
	private List<Light> lights;
	
	// Use this for initialization
	void Awake () {
		range = high - low;
		lights = new List<Light>(GetComponentsInChildren<Light>());
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		angle += 0.02f;
		float intensity = Mathf.Sin(angle);
		setIntensity(low + range * intensity * intensity);
	}
	
	void OnDisable() {
		setIntensity(low);
		angle = 0;
	}
	
	void setIntensity(float intensity) {
		foreach (Light l in lights) {
			if (l != null)
				l.intensity = intensity;
		}
	}
}
