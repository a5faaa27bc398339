/*
 * Toggles between a full-screen grid of buildable blocks and a corner button that shows the
 * current selection. Start builds one button per block and preselects the first, so the list must
 * not be empty. While the grid is open the Finger is put to sleep, and it is woken again once the
 * grid closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConstructionMenu : MonoBehaviour {
  public List<BuildingBlock> availableBuildingBlocks = new List<BuildingBlock>();
  public int buttonsPerRow = 4;

  public Selection selection;
  public GUISkin skin;

  bool constructionMenuOpen;

  Finger finger;

  GUIContent[] buttons;

  void Start() {
    buttons = availableBuildingBlocks.ConvertAll<GUIContent>(delegate(BuildingBlock block) {
      return new GUIContent(block.text(), block.texture());
    }).ToArray();
    selection.use(availableBuildingBlocks[0]);
    finger = GameObject.FindWithTag("Player").GetComponent<Finger>();
  }

  void OnGUI() {
    GUI.skin = skin;

    if (constructionMenuOpen) {
      finger.sleep();
      // Passing -1 leaves nothing highlighted, so the result is non-negative only on the frame a
      // button is pressed.
      int naturalSelection = GUILayout.SelectionGrid(-1, buttons, buttonsPerRow, GUILayout.Height(Screen.height));
      if (naturalSelection >= 0) {
        selection.use(availableBuildingBlocks[naturalSelection]);
        constructionMenuOpen = false;
        audio.Play();
      }
    } else {
      finger.awake();
      constructionMenuOpen = GUI.Button(new Rect(Screen.width - 150, 0, 150, 150), new GUIContent(selection.text(), selection.texture()));
      if (constructionMenuOpen) {
        audio.Play();
      }
    }
  }
}
