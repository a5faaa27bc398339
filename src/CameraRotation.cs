/*
 * Rotates the object around a vertical axis through the point 80 units along the camera's ray
 * through the screen centre.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour {
  public Finger finger;

  public void rotate(Camera camera, float rotation) {
    Ray ray = camera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0));
    Vector3 worldPoint = camera.transform.position + ray.direction * 80;
    transform.RotateAround(worldPoint, Vector3.up, rotation);
  }
}
