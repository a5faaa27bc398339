/*
 * Steers this object toward a target whenever approach is called. moveTowards lifts the
 * destination by targetAltitude while farther than diveDistance and by strafeAltitude when closer,
 * then turns toward it and moves forward at speed. applyCollisionAvoidance probes a point ahead.
 * If that point lies below the terrain height plus strafeAltitude, it heads for the point raised
 * to that height instead. The terrain is found at Start through the object tagged Terrain.
 */
using UnityEngine;

public class Drive : MonoBehaviour {
	
	public Terrain terrain;
	
	public float speed = 4;
	public float targetAltitude = 5;
	public float strafeAltitude = 1.5f;
	public float diveDistance = 10;

	// Use this for initialization
	void Start () {
		terrain = GameObject.FindWithTag("Terrain").GetComponent<Terrain>();
	}

	public void approach(Target target) {
		target.apply(delegate(GameObject targetObject) {
			moveTowards(targetObject.transform.position);
		});
	}
	
	private void moveTowards(Vector3 destination) {
		float distance = (destination - transform.position).magnitude;
		if (distance > diveDistance) {
			destination.y += targetAltitude;
		} else {
			destination.y += strafeAltitude;
		}
		distance = (destination - transform.position).magnitude;
		
		// Stops within 0.1 units of the raised destination, so the object settles instead of
		// overshooting and turning back each frame.
		if (distance < 0.1) {
			return;
		}

		Vector3 direction = destination - transform.position;
		direction.Normalize();
		direction = applyCollisionAvoidance(direction);
		Quaternion rotation = Quaternion.LookRotation(direction, Vector3.up);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * speed * 2);
		transform.Translate(0, 0, Time.deltaTime * speed);
	}
	
	private Vector3 applyCollisionAvoidance(Vector3 initialDirection) {
		// The probe lies 0.2 × speed units ahead, e.g. 0.8 units at the default speed of 4.
		Vector3 nextPosition = initialDirection * 0.2f * speed + transform.position;
		float terrainHeight = terrain.SampleHeight(nextPosition) + terrain.transform.position.y + strafeAltitude;
		Vector3 normalizedNextPosition = new Vector3(nextPosition.x, terrainHeight, nextPosition.z);
		if (nextPosition.y < normalizedNextPosition.y) {
			Vector3 avoidanceDirection = (normalizedNextPosition - transform.position);
			avoidanceDirection.Normalize();
			return avoidanceDirection;
		}
		return initialDirection;
	}

}
