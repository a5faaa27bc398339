/*
 * Menu item for a group of missions. It counts as completed when no sibling Mission under the same
 * parent is incomplete, and this is checked once in Start. Selecting it hides the main menu, the
 * bottom button reverses that, and taps on floating labels are forwarded to them.
 */
using UnityEngine;

public class Campaign : MenuItem {
  public GameObject main;
  public MenuFinger finger;
  public GUISkin skin;

  bool isComplete;

  void Start() {
    completeIfAllMissionsCompleted();
  }

  public override bool completed() {
    return isComplete;
  }

  public override void select() {
    main.SetActive(false);
  }

  void Update() {
    finger.onTap<FloatingLabel>(camera, delegate(FloatingLabel label, Vector3 position) {
      label.click();
    });
  }

  void OnGUI() {
    GUI.skin = skin;
    if (GUI.Button(new Rect(0, Screen.height - 80, Screen.width, 80), "Back to Jupiter")) {
      deselect();
    }
  }

  void deselect() {
    gameObject.SetActive(false);
    main.SetActive(true);
  }

  void completeIfAllMissionsCompleted() {
    if (transform.parent) {
      for (int i=0; i<transform.parent.childCount; i++) {
        Transform child = transform.parent.GetChild(i);
        Mission mission = child.gameObject.GetComponent<Mission>();
        if (mission && !mission.completed()) {
          return;
        }
      }
    }
    isComplete = true;
  }
}
