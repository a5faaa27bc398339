using System;
using UnityEngine;

/// <summary>
/// Entities that create a temporal delay on the execution of a delegate.
/// </summary>
public abstract class Delay : MonoBehaviour {

	/// <summary>
	/// Sets a delay in seconds on an action that will be executed when the delay has expired. The action will be executed only one time.
	/// </summary>
	/// <param name="seconds">Number of seconds after which the action will be executed.</param>
	/// <param name="action">Action that will be executed after the delay.</param>
	public abstract void wait(float seconds, DelayedAction action);

	/// <summary>
	/// Sets a delay in seconds on an action that will be executed when the delay has expired. The action will be executed repeatedly with the given frequency.
	/// </summary>
	/// <param name="seconds">Number of seconds after which the action will be executed. It doesn't represent firstly the delay, but the period between each execution of the repetitions.</param>
	/// <param name="action">Action that will be executed repetitively with the specified frequency.</param>
	public abstract void repeat(float seconds, DelayedAction action);
	
	/// <summary>
	/// Sets a delay in seconds on an action that will be executed when the delay has expired. The action will be executed a given number of times with the given frequency.
	/// </summary>
	/// <param name="repetitions">Number of times the action will be repeated.</param>
	/// <param name="seconds">Number of seconds after which the action will be executed. It doesn't represent the delay, but the period between each execution of the repetitions.</param>
	/// <param name="action">Action that will be executed repetitively with the specified frequency.</param>
	public abstract void repeat(int repetitions, float seconds, DelayedAction action);
	
}
