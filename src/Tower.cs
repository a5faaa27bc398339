/*
 * While it holds charges and no reload period is running, the tower releases an out-of-range
 * target and then shoots the target's prey, spending one charge and restarting the reload for each
 * shot. Start counts the tower and destroys it past the limit, and OnDestroy uncounts it.
 */
using UnityEngine;

public class Tower : MonoBehaviour {
	public Gun gun;
	public Period reloadPeriod;
	public Target target;
	public Behaviour chargeIndicator;
	
	private int charges = MAX;
	private static int MAX = 5;
	
	
	void Start() {
		Performances.towers ++;
		if( Performances.tooManyTowers() ) {
			Destroy( gameObject );
		}
	}
	
	void FixedUpdate () {
		if( charges <= 0 ) {
			return;
		}
		if( reloadPeriod.isRunning() ) {
			return;
		}
		
		if( !target.inRange() ) {
			target.release();
		}
		
		target.apply( delegate( GameObject prey ) {
			gun.shoot( prey );
			discharge();
			reloadPeriod.start();
		});
	}
	
	public int recharge( int available ) {
		int room = MAX - charges;
		// With 3 charges held and 10 available, room is 2, so 2 are added and returned.
		int allocation = Mathf.Min( room, available );
		charges += allocation;
		updateFx();
		return allocation;
	}
	
	
	private void discharge() {
		charges--;
		updateFx();
	}
	
	private void updateFx() {
		chargeIndicator.enabled = charges > 0;
	}
  	
  	void OnDestroy() {
		Performances.towers --;
	}
}
