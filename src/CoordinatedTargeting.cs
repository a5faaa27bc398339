/*
 * Shared target director that keeps one Preys pool for each of the tags Victim, Defender and
 * Building; any other tag throws KeyNotFoundException. Proposed preys join the pool of their tag,
 * and a repeating scan adds every object tagged Building.
 */
using System.Collections.Generic;
using UnityEngine;

public class CoordinatedTargeting : TargetingDirector {
  public Delay delay;
  public GameObject dummyPrototype;
  Dictionary<string, Preys> destinations = new Dictionary<string, Preys>();

  void Start() {
    destinations.Add("Victim", new Preys());
    destinations.Add("Defender", new Preys());
    destinations.Add("Building", new Preys());

    delay.repeat(10, scanForBuildings);
  }

  public override GameObject selectTarget(Vector3 hunterPosition, List<string> tagsOfInterest) {
    // Tags are tried in the hunter's order, and the first pool that yields a prey wins; if none
    // does, a dummy is spawned here and destroyed after 3 seconds.
    foreach (string tag in tagsOfInterest) {
      var target = destinations[tag].pick();
      if (target) {
        return target;
      }
    }

    var dummyInstance = Instantiate(dummyPrototype, transform.position, Quaternion.identity) as GameObject;
    Object.Destroy(dummyInstance, 3);
    return dummyInstance;
  }

  public override void propose(GameObject prey) {
    destinations[prey.tag].add(prey);
  }

  public override void release(GameObject prey) {
    destinations[prey.tag].release(prey);
  }

  public override bool inRange(Vector3 hunterPosition, GameObject target) {
    return true;
  }

  void scanForBuildings() {
    Preys buildings = destinations["Building"];
    GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Building");
    foreach (GameObject gameObject in gameObjects) {
      buildings.add(gameObject);
    }
  }
}
