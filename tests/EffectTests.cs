/*
 * Tests visual effects, motion helpers, the stack base display and two debug overlays. Each test
 * builds its objects and components by hand, advances the simulated scene by frames with Scene.Run
 * or by seconds with Scene.RunSeconds, and then asserts on colours, light intensities, rotations,
 * active flags, recorded GUI lines or drawn gizmos. The class has no fields, so every test sets up
 * everything it checks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Effects and debug tools.</summary>
public class EffectTests : SceneTest {
  /// <summary>
  /// Ten frames with nothing else done are expected to switch both effects off and leave the fade's
  /// colour at its original value. The effects are then re-enabled and fifty frames run to check
  /// the pulsed colour and intensities, and disabling them checks the restore.
  /// </summary>
  [Fact]
  public void coloursAndLightsPulseOnceEnabledAndAreRestoredWhenDisabled() {
    var fade = make<CyclicFade>();
    var original = new Color(0.2f, 0.4f, 0.6f);
    fade.gameObject.AddComponent<MeshRenderer>().material.color = original;
    var child = new GameObject("Child");
    child.transform.parent = fade.transform;
    var childRenderer = child.AddComponent<MeshRenderer>();
    var lamp = new GameObject("Lamp");
    lamp.SetActive(false);
    var dimming = lamp.AddComponent<CyclicLightDimming>();
    var lights = new[] { new GameObject("A"), new GameObject("B") }.Select(o => {
      o.transform.parent = dimming.transform;
      return o.AddComponent<Light>();
    }).ToArray();
    dimming.low = 1;
    dimming.high = 5;
    lamp.SetActive(true);
    Scene.Run(10);
    Assert.False(fade.enabled);
    Assert.Equal(original, fade.renderer.material.color);
    Assert.False(dimming.enabled);

    fade.enabled = true;
    dimming.enabled = true;
    Scene.Run(50);
    // sin(1) is about 0.8415, so weight is about 0.708. The colour moves that fraction of the way
    // toward white, e.g. red 0.2 + 0.8 × 0.708 ≈ 0.766. Each light should sit at low plus weight
    // times the 4-unit range: 1 + 4 × 0.708 ≈ 3.83.
    float weight = Mathf.Sin(1) * Mathf.Sin(1);
    Color pulsed = original + (Color.white - original) * weight;
    Assert.Equal(pulsed, childRenderer.material.color);
    Assert.Equal(pulsed, fade.renderer.material.color);
    Assert.All(lights, l => Assert.Equal(1 + 4 * weight, l.intensity, 3));
    // No frame runs between disabling and the asserts. Both components must therefore restore
    // their values as soon as enabled turns false: the original colour on the fade and its child,
    // and intensity 1 (the low value) on the lights.
    fade.enabled = false;
    dimming.enabled = false;
    Assert.Equal(original, fade.renderer.material.color);
    Assert.Equal(original, childRenderer.material.color);
    Assert.All(lights, l => Assert.Equal(1, l.intensity));
  }

  [Fact]
  public void billboardsFaceTheCameraRotationsTurnAndStandUpEasesUpright() {
    var lens = make<Camera>();
    lens.transform.rotation = Quaternion.Euler(30, 40, 0);
    var billboard = make<FaceCamera>();
    billboard.targetCamera = lens;
    billboard.transform.position = new Vector3(5, 5, 5);
    var planet = make<PlanetRotation>();
    planet.angularSpeed = 10;
    var wheel = make<Rotate>();
    var standUp = make<StandUp>();
    standUp.transform.rotation = Quaternion.Euler(0, 0, 60);
    Scene.Run(50);
    // The billboard is expected to take on the camera's own rotation, within one degree,
    // regardless of its position at (5, 5, 5).
    Assert.Equal(0, Quaternion.Angle(lens.transform.rotation, billboard.transform.rotation), 1);
    Assert.Equal(10, planet.transform.eulerAngles.y, 1);
    Assert.Equal(180, wheel.transform.eulerAngles.z, 1);
    float tilt = Quaternion.Angle(Quaternion.identity, standUp.transform.rotation);
    // 60 × 0.97 = 58.2. After fifty frames the tilt must have shrunk by at least 3% but still be 5
    // degrees or more, so StandUp eases toward upright rather than snapping to it.
    Assert.InRange(tilt, 5, 60 * 0.97f);
    Scene.Run(500);
    Assert.True(Quaternion.Angle(Quaternion.identity, standUp.transform.rotation) < 0.5f);
  }

  [Fact]
  public void onlyTheLowestBlockOfAStackShowsItsBase() {
    var layer = Scenes.terrain("SerapisTerrain");
    var truss = prototype<Truss>();
    truss.levelIncrease = 1;
    var basement = truss.gameObject.AddComponent<Basement>();
    basement.block = truss;
    basement.baseMesh = new GameObject("Base");
    basement.baseMesh.transform.parent = truss.transform;
    // The base mesh starts inactive, so if the lowest block's base is active, Basement must have
    // switched it on.
    basement.baseMesh.SetActive(false);
    var cell = layer.selectCell(0, 0);
    var lowest = truss.buildOn(cell);
    var upper = truss.buildOn(cell);
    Scene.Run(1);
    Assert.True(lowest.GetComponent<Basement>().baseMesh.activeSelf);
    Assert.False(upper.GetComponent<Basement>().baseMesh.activeSelf);
  }

  [Fact]
  public void theAllocationsOverlayCountsLoadedObjectsOnceASecond() {
    make<Allocations>();
    Scene.Run(1);
    Assert.Contains("label: GameObjects 0", GUI.shown);
    Scene.RunSeconds(1);
    int before = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
    Assert.Contains("label: GameObjects " + before, GUI.shown);
    new GameObject("More");
    Scene.RunSeconds(0.5f);
    Assert.Contains("label: GameObjects " + before, GUI.shown);
    // 0.5 s plus 0.6 s passes the next one-second refresh, so only now does the new object raise
    // the shown count to before + 1.
    Scene.RunSeconds(0.6f);
    Assert.Contains("label: GameObjects " + (before + 1), GUI.shown);
    Assert.Equal(7, GUI.shown.Count);
  }

  [Fact]
  public void theGridGizmosColourEachPointByItsThresholds() {
    var layer = Scenes.terrain("SerapisTerrain");
    var heights = new float[2, 2] { { 0, 1 }, { 0, 1 } };
    layer.terrain.terrainData = new TerrainData { size = new Vector3(100, 20, 100) };
    layer.terrain.terrainData.SetHeights(0, 0, heights);
    layer.chasmThreshold = 2;
    layer.gameObject.AddComponent<GridVisualizer>();
    // OnDrawGizmosSelected is sent to the layer's object, which now holds the GridVisualizer. One
    // unit cube is expected for each fullGrid point.
    layer.gameObject.SendMessage("OnDrawGizmosSelected");
    Assert.Equal(layer.fullGrid().Count, Gizmos.drawn.Count);
    // Points are keyed by x and z as text, such as "-50 0". Heights in the 2 × 2 map differ only
    // by column. On z 0, the points at x -50, -46 and -20 are expected to be red, yellow and
    // green, each at alpha 0.5.
    var colours = Gizmos.drawn.ToDictionary(c => c.center.x + " " + c.center.z, c => c.color);
    Assert.Equal(new Color(1, 0.25f, 0.25f, 0.5f), colours["-50 0"]);
    Assert.Equal(new Color(1, 1, 0.5f, 0.5f), colours["-46 0"]);
    Assert.Equal(new Color(0.5f, 1, 0.5f, 0.5f), colours["-20 0"]);
    Assert.All(Gizmos.drawn, c => Assert.Equal(Vector3.one, c.size));
  }

  [Fact]
  public void testGridSelectsTheOriginAndTestStackingStacksARollerOnATruss() {
    Scenes.level("TestLevel");
    var layer = GameObject.FindWithTag("Terrain").GetComponent<ConstructionLayer>();
    var selection = Resources.FindObjectsOfTypeAll(typeof(Selection)).Cast<Selection>().Single();
    var grid = make<TestGrid>();
    grid.selection = selection;
    grid.layer = layer;
    grid.grid = new List<Vector3> { new Vector3(2, 10, 0), new Vector3(0, 10, 2) };
    var stacking = make<TestStacking>();
    stacking.layer = layer;
    stacking.truss = prototype<Truss>();
    stacking.truss.levelIncrease = 1;
    stacking.roller = prototype<BuildingBlock>("Roller");
    Scene.Run(1);
    Assert.Equal(new Vector3(0, 10, 0), selection.transform.position);
    Assert.Equal(2, all<MeshRenderer>().Count(r => r.name == "GridElement(Clone)"));
    var roller = layer.selectCell(20, 20).block;
    Assert.Equal("Roller(Clone)", roller.name);
    // The roller is expected at y 12 with a Truss as its bottomBlock, which means TestStacking
    // placed it on the truss at cell (20, 20) rather than on the ground.
    Assert.Equal(12, roller.transform.position.y, 3);
    Assert.IsType<Truss>(roller.bottomBlock);
  }
}
