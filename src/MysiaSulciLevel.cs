/*
 * On start, places a port and calls south on it, then places twelve iron, rare, sili and coal
 * blocks at fixed coordinates through the Builder.
 */
using UnityEngine;

public class MysiaSulciLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(0, 24).port().south();
		this.b.set(16, 40).iron();
		this.b.set(-22, -24).iron();
		this.b.set(-38, -34).iron();
		this.b.set(-12, -10).rare();
		this.b.set(32, 24).rare();
		this.b.set(-6, 40).sili();
		this.b.set(-8, 40).sili();
		this.b.set(40, -24).sili();
		this.b.set(42, -24).sili();
		this.b.set(2, -32).coal();
		this.b.set(40, -32).coal();
		this.b.set(-34, -8).coal();
	}
}
