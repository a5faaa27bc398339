using UnityEngine;

/**
 * Produces complex payloads aiming actual targets.
 * 
 * The PayloadFactory is configured to enhance the produced items, which can be Payloads or Towers.
 */
public class Emitter : MonoBehaviour {
	
	public PayloadFactory breederFactory;
	public Enemy overlord;

	// Use this for initialization
	void Start () {
		// Needs an object at the root named "Enemy" that has an Enemy component.
		overlord = GameObject.Find("/Enemy").GetComponent<Enemy>();
		// Every product of the factory is given the enemy's shared targeting after it is built.
		breederFactory.postProduction = delegate(GameObject produce) {
			setTargeting(produce, overlord.targeting);
		};
	}
	
	private void setTargeting(GameObject produce, TargetingDirector targeting) {
		Hunter hunter = produce.GetComponent<Hunter>();
		// Products without a Hunter, such as plain payloads, are left as they are.
		if (hunter)
			hunter.followInstructionsOf(targeting);
	}
}
