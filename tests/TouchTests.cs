/*
 * Tests building and camera control in a loaded level by feeding touches frame by frame. After the
 * level opens and its OK dialog is dismissed, the player's camera, wallet, selection and the
 * terrain's construction layer are cached in fields that the later taps and checks use. Picking a
 * block means pressing the selection's own button and then a price button. A two-finger helper
 * produces pinches and twists by moving two symmetric touches around a centre for eleven frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Building by touch and the camera, with touches fed frame by frame.</summary>
public class TouchTests : SceneTest {
  Camera lens;
  Wallet wallet;
  Selection selection;
  ConstructionLayer layer;

  /// <summary>
  /// Must run before any other helper, because it fills the fields the tests read.
  /// </summary>
  void openLevel() {
    Scenes.level("TestLevel");
    Scene.Run(1);
    press("OK");
    Scene.Run(1);
    var player = GameObject.FindWithTag("Player");
    lens = player.GetComponentInChildren<Camera>();
    wallet = player.GetComponent<Wallet>();
    selection = all<Selection>()[0];
    layer = GameObject.FindWithTag("Terrain").GetComponent<ConstructionLayer>();
  }

  /// <summary>
  /// Opens the block list through the selection's current text, then presses the price to choose a
  /// block.
  /// </summary>
  void pick(string price) {
    press(selection.text());
    press(price);
    Scene.Run(1);
  }

  Color highlight() {
    return selection.highlighter.GetComponent<Renderer>().material.color;
  }

  [Fact]
  public void tapSelectsPickBuildsAndHoldDestroysButNeverADeposit() {
    openLevel();
    tap(lens, new Vector3(4.3f, 10, 3.6f));
    // A tap snaps the selection to the nearest cell, here (4, 10, 4), and shows it in green.
    Assert.Equal(new Vector3(4, 10, 4), selection.transform.position);
    Assert.Equal(Color.green, highlight());
    Assert.Equal(41, all<MeshRenderer>().Count(r => r.name == "GridElement(Clone)"));

    pick("150");
    Assert.Contains("button: 150", GUI.shown);
    // Tapping just east of the selected cell builds there, facing 90 degrees, and charges 150. The
    // selection then moves on to (6, 10, 4), and the camera centres on it at (640, 360).
    tap(lens, new Vector3(5.5f, 10, 4));
    var built = layer.selectCell(4, 4).block;
    Assert.Equal("Splitter(Clone)", built.name);
    Assert.Equal(90, built.transform.eulerAngles.y, 2);
    Assert.Equal(850, wallet.balance);
    Assert.Equal(new Vector3(6, 10, 4), selection.transform.position);
    Assert.Equal(new Vector2(640, 360), (Vector2)lens.WorldToScreenPoint(selection.transform.position));

    tap(lens, new Vector3(4, 10, 4));
    // Holding for 30 frames on the built cell removes the block, while the same hold on the coal
    // deposit at (8, -8) leaves it in place.
    touch(lens.WorldToScreenPoint(new Vector3(4, 10, 4)).x, 360, 30);
    Assert.Null(layer.selectCell(4, 4).block);

    tap(lens, new Vector3(8, 10, -8));
    Vector3 deposit = lens.WorldToScreenPoint(new Vector3(8, 10, -8));
    touch(deposit.x, deposit.y, 30);
    Assert.Equal("Coal(Clone)", layer.selectCell(8, -8).block.name);
  }

  [Fact]
  public void aBlockThatCannotStackOrBePaidForIsNotBuilt() {
    openLevel();
    tap(lens, new Vector3(0, 10, 0));
    // The 300 block shows red on (0, 0) and is not built there, so the balance stays at 1000.
    pick("300");
    Assert.Equal(Color.red, highlight());
    tap(lens, new Vector3(0, 10, 1.5f));
    Assert.Null(layer.selectCell(0, 0).block);
    Assert.Equal(1000, wallet.balance);

    pick("100");
    // Leaves 50, which is below the price of 100, so the cell stays red and nothing is built.
    wallet.debit(950);
    tap(lens, new Vector3(0, 10, 2));
    Assert.Equal(Color.red, highlight());
    tap(lens, new Vector3(0, 10, 3.5f));
    Assert.Null(layer.selectCell(0, 2).block);
    Assert.Equal(50, wallet.balance);
  }

  /// <summary>
  /// The fingers sit opposite each other about the centre. Each frame the arm grows by spread and
  /// turns by turn degrees, starting with Began and then Moved, before both fingers are lifted.
  /// </summary>
  static void twoFingers(Vector2 centre, float radius, float spread, float turn) {
    for (int i = 0; i <= 10; i++) {
      Vector2 arm = (Vector2)(Quaternion.AngleAxis(turn * i, Vector3.forward) * new Vector3(radius + spread * i, 0, 0));
      var phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
      Input.SetTouches(new Touch { position = centre - arm, phase = phase }, new Touch { fingerId = 1, position = centre + arm, phase = phase });
      Scene.Run(1);
    }
    Input.SetTouches();
    Scene.Run(1);
  }

  [Fact]
  public void pinchZoomsWithinBoundsDragMovesAndTwistTurnsTheRig() {
    openLevel();
    var rig = lens.transform.parent;
    twoFingers(new Vector2(640, 360), 100, 10, 0);
    // Spreading the fingers from 100 to 200 pixels apart halves the size, 20 - 10 * 20 / 20 = 10.
    // Larger pinches stop at 8 and 30.
    Assert.Equal(20 - 10 * 20 / 20f, lens.orthographicSize, 3);
    twoFingers(new Vector2(640, 360), 100, 60, 0);
    Assert.Equal(8, lens.orthographicSize);
    twoFingers(new Vector2(640, 360), 700, -60, 0);
    Assert.Equal(30, lens.orthographicSize);

    for (int i = 0; i < 6; i++) {
      Input.SetTouches(new Touch { position = new Vector2(640 + 10 * i, 360), deltaPosition = new Vector2(i == 0 ? 0 : 10, 0), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
      Scene.Run(1);
    }
    Input.SetTouches();
    Scene.Run(1);
    // Five 10-pixel moves at size 30 work out to -10 * 0.02 * 6 * 3 * 5 = -18 on x.
    Assert.Equal(-10 * 0.02f * (30 / 5) * 3 * 5, rig.position.x, 2);

    twoFingers(new Vector2(640, 360), 100, 0, 5);
    // Turning 5 degrees a frame for ten frames rotates the rig by 50 degrees.
    Assert.Equal(50, rig.eulerAngles.y, 1);

    var eye = rig.GetComponent<PlayerEye>();
    eye.lookAt(new Vector3(12, 10, -6));
    Assert.Equal(new Vector2(640, 360), (Vector2)lens.WorldToScreenPoint(new Vector3(12, 10, -6)));
  }
}
