/*
 * Mission condition that becomes satisfied when its Period ends; Start registers the end callback
 * before starting the period, and text shows the remaining time, or 0:00 once finished.
 */
using UnityEngine;

public class TimeLimitCondition : MissionCondition {
	public Period duration;
	private bool completed = false;
	
	void Start() {
		duration.atTheEnd( delegate() {
			completed = true;
		});
		duration.start();
	}
	
	public override bool satisfied() {
		return completed;
	}
	
	public override string text() {
		if( completed ) {
			return "0:00";
		}	
		return duration.remainingTime();
	}
	
	public override string description() {
		return "Available time";
	}
}
