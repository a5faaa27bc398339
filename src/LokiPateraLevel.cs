/*
 * On start, places seven sili, coal, iron and rare blocks at fixed coordinates through the
 * Builder.
 */
using UnityEngine;

public class LokiPateraLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(2, -6).sili();
		this.b.set(-2, 0).sili();
		this.b.set(-4, 6).coal();
		this.b.set(-4, 8).coal();
		this.b.set(-16, 32).iron();
		this.b.set(-22, 12).iron();
		this.b.set(12, 4).rare();
	}
}
