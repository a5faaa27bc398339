/*
 * Abstract contract for assemblies that take what they need from a payload buffer, report
 * completion and reset.
 */
using UnityEngine;

abstract public class Assembly : MonoBehaviour {
  abstract public void pickFrom(PayloadBuffer availablePayloads);
  abstract public bool isComplete();
  abstract public void reInit();
}
