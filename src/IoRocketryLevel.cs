/*
 * On start, places five sili and rare blocks at fixed coordinates through the Builder.
 */
using UnityEngine;

public class IoRocketryLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(-14, 24).sili();
		this.b.set(14, -2).sili();
		this.b.set(22, -32).rare();
		this.b.set(14, -30).rare();
		this.b.set(-38, -36).sili();
	}
}
