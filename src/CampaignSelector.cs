/*
 * Title screen that draws the title and subtitle, forwards taps to floating labels, and shows two
 * store buttons along the bottom tenth of the screen: upgrade in the left quarter and rating
 * across the middle half.
 */
using UnityEngine;

public class CampaignSelector : MonoBehaviour {
  public MenuFinger finger;
  public GUISkin titleSkin;
  public GUISkin subtitleSkin;

  void OnGUI() {
    GUI.skin = titleSkin;
    GUI.Label(new Rect(0, 20, Screen.width, 40), "Ganymede (FREE)");
    GUI.skin = subtitleSkin;
    GUI.Label(new Rect(0, 60, Screen.width, 40), "Conveyor belts over the Galilean Moons");
    if (GUI.Button(new Rect(Screen.width/4, Screen.height - Screen.height/10, Screen.width/2, Screen.height/10), "Rate Ganymede")) {
      Application.OpenURL("market://details?id=com.example.ganymedefree");
    }
    if (GUI.Button(new Rect(0, Screen.height - Screen.height/10, Screen.width/4, Screen.height/10), "Upgrade!")) {
      Application.OpenURL("market://details?id=com.example.ganymede");
    }
  }

  void Update() {
    finger.onTap<FloatingLabel>(camera, delegate(FloatingLabel label, Vector3 position) {
      label.click();
    });
  }
}
