/*
 * When a payload's root object enters this trigger and the buffer accepts it, adds it to the
 * buffer, which destroys the payload object.
 */
using UnityEngine;

public class PayloadConsumer : MonoBehaviour
{
	public PayloadBuffer buffer;

	private void OnTriggerEnter(Collider collider)
	{
		Payload payload = collider.gameObject.transform.root.GetComponent<Payload>();
		if (this.buffer.accepts(payload))
		{
			this.buffer.add(payload);
		}
	}
}
