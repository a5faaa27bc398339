/*
 * On start, places seven iron, rare, sili and coal blocks and one port at fixed coordinates
 * through the Builder.
 */
using UnityEngine;

public class NahHunteLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(6, 40).iron();
		this.b.set(44, 28).iron();
		this.b.set(22, -24).rare();
		this.b.set(-14, -34).rare();
		this.b.set(16, 6).sili();
		this.b.set(24, 34).coal();
		this.b.set(32, -6).coal();
		this.b.set(36, 24).port();
	}
}
