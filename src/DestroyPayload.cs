using UnityEngine;

/**
 * Destroys payloads or towers in range. Useful to set the limits of a level.
 */
public class DestroyPayload : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		// Checks the root object, so a hit on any child collider removes the whole payload or
		// tower.
		if (other.transform.root.gameObject.GetComponent<Payload>() || other.transform.root.gameObject.GetComponent<Tower>()) {
			Destroy(other.transform.root.gameObject);
		}
	}
	
}
