/*
 * Lays out one level at start through the Builder: two coal, two iron and two silicate deposits
 * plus an armory at fixed grid coordinates.
 */
using UnityEngine;

public class CallistoRoboticsLevel : MonoBehaviour {
  public Builder b;

  void Start() {
    b.set(-30, 6)
      .coal();
    b.set(-24, 4)
      .coal();
    b.set(-28, -30)
      .iron();
    b.set(-44, -42)
      .iron();
    b.set(-4, -28)
      .sili();
    b.set(8, -20)
      .sili();
    b.set(-6, -6)
      .robo();
  }
}
