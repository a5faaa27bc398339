/*
 * On start, lays out the level through the Builder: each line moves it to fixed coordinates with
 * set, then places one crad, port, mill, sili, iron, coal or rare block there.
 */
using UnityEngine;

public class IkaLabyrinthusLevel : MonoBehaviour
{
	public Builder b;

	private void Start()
	{
		this.b.set(-16, 0).crad();
		this.b.set(4, -4).port();
		this.b.set(-28, -18).mill();
		this.b.set(-36, 16).sili();
		this.b.set(-36, 18).sili();
		this.b.set(-32, 20).sili();
		this.b.set(36, -18).sili();
		this.b.set(12, -24).sili();
		this.b.set(22, 22).iron();
		this.b.set(18, -40).iron();
		this.b.set(-16, -34).coal();
		this.b.set(-20, -28).coal();
		this.b.set(-6, 12).rare();
		this.b.set(-8, -20).rare();
		this.b.set(-2, -26).rare();
	}
}
