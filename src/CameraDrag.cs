/*
 * Pans opposite to a drag and ignores magnitudes under 0.1; the step grows with orthographic size
 * (factor 2 at size 10) and doubles for vertical drag.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour {
  public float speed = 3;

  public void move(Camera camera, Vector2 movement) {
    if (movement.magnitude < 0.1f) {
      return;
    }
    float zoom = camera.orthographicSize / 5;
    Vector3 offset = new Vector3(-1 * movement.x * Time.deltaTime * zoom, 0, -2 * movement.y * Time.deltaTime * zoom) * speed;
    transform.Translate(offset);
  }
}
