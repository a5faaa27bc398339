/*
 * Pushes rigidbodies staying inside this trigger along this object's up axis.
 */
using UnityEngine;

public class Jumper : MonoBehaviour
{
	private void OnTriggerStay(Collider collider)
	{
		Rigidbody attachedRigidbody = collider.attachedRigidbody;
		if (attachedRigidbody)
		{
			attachedRigidbody.AddForce(transform.up * 120f);
		}
	}
}
