/*
 * Draws a line from this gun to the target, plays its effect and sound, and hits the target's
 * Structure if it has one.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
	public Animation effect;
	public LineRenderer lineRenderer;

	public void shoot(GameObject target)
	{
		this.lineRenderer.SetPosition(0, base.transform.position);
		this.lineRenderer.SetPosition(1, target.transform.position);
		this.effect.Play();
		base.audio.Play();
		Structure structure = target.GetComponent<Structure>();
		if (structure != null)
		{
			structure.hit();
		}
	}
}
