/*
 * Drives toward its target, runs a breeding cycle while within half a unit of it on x and z, and
 * aborts the cycle otherwise. Each finished cycle hits the target's Structure, and every
 * hitsRequiredForBreeding hits spawn a produce hunter that shares the same targeting. Start and
 * OnDestroy keep the global enemy count balanced.
 */
using UnityEngine;

public class Breeder : Hunter {
  public int hitsRequiredForBreeding = 5;

  public Drive drive;
  public Period breedingCycle;

  public GameObject produce;

  int hitsUntilNextBreeding;

  void Start() {
    Performances.enemies++;
    if (Performances.tooManyEnemies()) {
      Destroy(gameObject);
    }
    hitsUntilNextBreeding = hitsRequiredForBreeding;
    breedingCycle.atTheEnd(delegate() {
      target.apply(delegate(GameObject targetObject) {
        consume(targetObject);
      });
    });
  }

  void OnDestroy() {
    Performances.enemies--;
  }

  void Update() {
    drive.approach(target);
    if (near(target)) {
      breedingCycle.run();
    } else {
      breedingCycle.abort();
    }
  }

  bool near(Target target) {
    return target.condition(delegate(GameObject targetObject) {
      Vector3 offset = targetObject.transform.position - transform.position;
      return Mathf.Abs(offset.x) < 0.5 && Mathf.Abs(offset.z) < 0.5;
    });
  }

  void consume(GameObject targetObject) {
    Structure structure = targetObject.GetComponent<Structure>();
    if (structure == null) {
      return;
    }
    structure.hit();
    breed();
  }

  void breed() {
    // With the default 5, the fifth hit brings the counter to zero and spawns; a child without a
    // Hunter skips the reset, so later hits keep spawning.
    hitsUntilNextBreeding--;
    if (hitsUntilNextBreeding > 0) {
      return;
    }
    GameObject child = Instantiate(produce, transform.position, Quaternion.identity) as GameObject;
    Hunter hunter = child.GetComponent<Hunter>();
    if (hunter == null) {
      return;
    }
    hunter.followInstructionsOf(target.targeting);
    hitsUntilNextBreeding = hitsRequiredForBreeding;
  }
}
