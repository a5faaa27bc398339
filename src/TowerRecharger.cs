/*
 * Turns each batch of payloads taken from the feed into charges, conversionRate per item, and
 * hands them to towers entering the trigger; light intensity shows the stored charges, capped at
 * five.
 */
using UnityEngine;

public class TowerRecharger : MonoBehaviour {
	public PayloadBuffer feed;
	public Light rechargingLight;
	public int conversionRate = 5;
	
	private static int MAX_INTENSITY = 5;
	private int charges = 0;

	
	void FixedUpdate() {
		if( feed.isEmpty() ) {
			return;
		}
		
		charges += feed.size() * conversionRate;
		feed.clear();
		updateFx();
	}	
	
	void OnTriggerEnter( Collider collider ) {
		Tower tower = collider.gameObject.transform.root.GetComponent< Tower >();
		if( tower ) {
			// Subtracts only what the tower accepted, so any leftover charges stay here.
			charges -= tower.recharge( charges );
		} 
		
		updateFx();
	}
	
	private void updateFx() {
		rechargingLight.intensity = Mathf.Min( MAX_INTENSITY, charges );
	}
}
