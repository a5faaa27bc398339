/*
 * Lays out one level at start through the Builder: a spaceport plus iron, coal and silicate
 * deposits at fixed grid coordinates.
 */
using UnityEngine;

public class AsgardBasinLevel : MonoBehaviour {
  public Builder b;

  void Start() {
    b.set(-10, -8)
      .port();
    b.set(30, 34)
      .iron();
    b.set(-6, -24)
      .iron();
    b.set(-20, 10)
      .coal();
    b.set(22, 14)
      .coal();
    b.set(-32, 38)
      .sili();
  }
}
