using UnityEngine;

/**
 * A simple commercial facility, the rocket sells for money
 * and fuel everything that was packed inside it.
 */
public class ExpendableRocket : MonoBehaviour {

	public Period loading;
	public Period shipping;
	public Buyer buyer;
	public Transform cap;

	// Use this for initialization
	void Start () {

		// Loading opens the cap; when it ends, the rocket sells its contents and lifts off.
		loading.whileRunning(delegate() {
			updateCap();
		});

		loading.atTheEnd(delegate() {
			ship();
		});
		
		shipping.whileRunning(delegate() {
			transform.Translate(transform.up * 10 * Time.deltaTime);
		});
		
		// The rocket removes itself after the shipping period.
		shipping.atTheEnd(delegate() {
			Destroy(gameObject);
		});

		loading.start();
	}
	
	void ship() {
		buyer.buyEverything();
		shipping.start();
	}
	
	void updateCap() {
		Vector3 rotation = cap.localEulerAngles;
		// The cap goes from 0° to 180° as the countdown runs down; with half the duration left it
		// is at 90°.
		rotation.y = 180 * (1f - (0f + loading.countDown()) / loading.duration);
		cap.localEulerAngles = rotation;
	}
}
