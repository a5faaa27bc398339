/*
 * Each frame, turns this object around the center's position, about its own up axis, by the
 * horizontal finger drag, then faces the center; the center defaults to the parent.
 */
using UnityEngine;

public class Orbiter : MonoBehaviour
{
	public MenuFinger finger;

	public Transform center;

	public float angularSpeed = 10f;

	private void Start()
	{
		if (this.center == null)
		{
			this.center = base.transform.parent;
		}
	}

	private void Update()
	{
		this.rotate(this.finger.drag());
	}

	private void rotate(Vector2 drag)
	{
		base.transform.RotateAround(this.center.position, base.transform.up, drag.x * Time.deltaTime * this.angularSpeed);
		base.transform.LookAt(this.center);
	}
}
