/*
 * Routes touch input to the camera: while a finger touches the screen, pinch zooms, drag moves and
 * rotation turns the lens.
 */
using UnityEngine;

public class PlayerEye : MonoBehaviour {
    public Finger finger;
    public Camera lens;
    public CameraZoom magnifier;
    public CameraDrag rail;
    public CameraRotation pivot;

    void Update () {
        if (finger.isTouchingTheScreen ()) {
            magnifier.zoom (lens, finger.pinching ());
            rail.move (lens, finger.drag ());
            pivot.rotate (lens, finger.rotation ());
        }
    }

    public void lookAt (Vector3 point) {
        Ray center = lens.ScreenPointToRay (new Vector3 (Screen.width / 2, Screen.height / 2, 0f));
        // Scales the screen-center ray direction so the lens ends at this object's height on the
        // line through point, which puts point at screen center.
        float ratio = (point.y - transform.position.y) / center.direction.y;
        lens.transform.position = point - center.direction * ratio;
    }
}
