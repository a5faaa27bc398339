/*
 * On a trigger contact, finds a PayloadBuffer on the root of the touching object's hierarchy and
 * pours it into this buffer; objects without one are ignored.
 */
using UnityEngine;

public class BufferConsumer : MonoBehaviour {

  public PayloadBuffer buffer;

  void OnTriggerEnter(Collider collider) {
    GameObject gameObject = collider.gameObject;
    PayloadBuffer fountain = gameObject.transform.root.GetComponent<PayloadBuffer>();
    if (fountain == null) {
      return;
    }
    fountain.pourInto(buffer);
  }
}
