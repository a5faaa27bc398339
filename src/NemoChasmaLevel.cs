/*
 * On start, places a port and a crad, then twelve sili, rare, coal and iron blocks, at fixed
 * coordinates through the Builder.
 */
using UnityEngine;

public class NemoChasmaLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(2, 8).port();
		this.b.set(8, -4).crad();
		this.b.set(24, 6).sili();
		this.b.set(26, 20).sili();
		this.b.set(36, 28).rare();
		this.b.set(6, -38).rare();
		this.b.set(8, -40).rare();
		this.b.set(-34, 32).coal();
		this.b.set(-28, 36).coal();
		this.b.set(26, -6).iron();
		this.b.set(26, -8).iron();
		this.b.set(-26, 20).coal();
		this.b.set(-28, 18).coal();
		this.b.set(-26, 18).coal();
	}
}
