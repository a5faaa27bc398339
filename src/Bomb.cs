/*
 * On touching an object whose tag is in targetTags, hits the victim's Structure if it has one and
 * then destroys its own structure either way.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour {
  public Structure bombStructure;
  public List<string> targetTags = new List<string>();

  void OnTriggerEnter(Collider collider) {
    GameObject potentialVictim = collider.gameObject;
    if (targetTags.Exists(delegate(string tag) { return potentialVictim.CompareTag(tag); })) {
      Structure victim = potentialVictim.GetComponent<Structure>();
      if (victim != null) {
        victim.boom();
      }
      bombStructure.boom();
    }
  }
}
