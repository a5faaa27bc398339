/*
 * Pinching shrinks the orthographic size by pinching divided by slowness, clamped to 8..30; size
 * 20 with pinch 100 and slowness 20 becomes 15.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
  public float slowness = 20;

  public void zoom(Camera camera, float pinching) {
    float zoom = camera.orthographicSize;
    float newZoom = zoom - pinching / slowness;
    if (newZoom < 8) {
      newZoom = 8;
    }
    if (newZoom > 30) {
      newZoom = 30;
    }
    camera.orthographicSize = newZoom;
  }
}
