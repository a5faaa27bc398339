/*
 * Delay built on this component's coroutines: wait runs the action once after the given seconds,
 * repeat runs it after every interval, and the counted repeat stops after that many runs. Each
 * action runs only after its first wait, never immediately.
 */
using UnityEngine;
using System.Collections;

public class SystemDelay : Delay {
	public override void wait (float seconds, DelayedAction action) {
		StartCoroutine (waitAndDo (seconds, action));
	}

	public override void repeat (float seconds, DelayedAction action) {
		StartCoroutine (waitDoAndRepeat (seconds, action));
    }

    public override void repeat (int repetitions, float seconds, DelayedAction action) {
        StartCoroutine (waitDoAndRepeatTimes (repetitions, seconds, action));
    }

    IEnumerator waitAndDo (float seconds, DelayedAction action) {
        yield return new WaitForSeconds (seconds);
        action ();
    }

    IEnumerator waitDoAndRepeat (float seconds, DelayedAction action) {
        // Nothing breaks this loop, so it runs until the object is deactivated or destroyed.
        while (true) {
            yield return new WaitForSeconds (seconds);
            action ();
        }
    }

    IEnumerator waitDoAndRepeatTimes (int repetitions, float seconds, DelayedAction action) {
        for (int i = 0; i < repetitions; i++) {
            yield return new WaitForSeconds (seconds);
            action ();
        }
    }
}
