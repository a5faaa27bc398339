/*
 * Registers with the Enemy component on the object at /Enemy when it starts, and removes itself
 * from that list when destroyed. Once it is given a targeting director, both of its factories pass
 * that director to the Hunter of each object they hand to postProduction. Any Victim- or
 * Defender-tagged object entering its trigger is then proposed to the director as a target.
 */
using UnityEngine;

public class Nest : Hunter
{
	public PayloadFactory raiderFactory;

	public PayloadFactory breederFactory;

	public Enemy overlord;

	private TargetingDirector targeting;

	private void Start()
	{
		this.overlord = GameObject.Find("/Enemy").GetComponent<Enemy>();
		this.overlord.nests.Add(this);
	}

	/// <summary>
	/// Unlike Hunter's version, this leaves the inherited Target unchanged; the callbacks capture
	/// the director passed in here.
	/// </summary>
	public override void followInstructionsOf(TargetingDirector targeting)
	{
		this.raiderFactory.postProduction = delegate(GameObject produce)
		{
			this.setTargeting(produce, targeting);
		};
		this.breederFactory.postProduction = delegate(GameObject produce)
		{
			this.setTargeting(produce, targeting);
		};
		this.targeting = targeting;
	}

	private void OnTriggerEnter(Collider collider)
	{
		// Until followInstructionsOf has run there is no director, so intruders are ignored.
		if (!this.targeting)
		{
			return;
		}
		// Uses the root object, so a hit on a child collider proposes the whole unit, and the tag
		// checked is the root's.
		GameObject gameObject = collider.transform.root.gameObject;
		string tag = gameObject.tag;
		if (tag == "Victim" || tag == "Defender")
		{
			this.targeting.propose(gameObject);
		}
	}

	private void OnDestroy()
	{
		this.overlord.nests.Remove(this);
	}

	private void setTargeting(GameObject produce, TargetingDirector targeting)
	{
		Hunter hunter = produce.GetComponent<Hunter>();
		if (hunter)
		{
			hunter.followInstructionsOf(targeting);
		}
	}
}
