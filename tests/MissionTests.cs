/*
 * Tests missions, the mission menu and the credits. openLevel loads TestLevel into the level and
 * wallet fields and runs one frame. menuScene builds a title camera, one moon with its campaign
 * camera and two missions, and fills the europa, green and bridge fields with floating labels:
 * europa opens the campaign from the title, while green and bridge load their missions. A won
 * mission is stored in PlayerPrefs as "OK" under the level name, and tests both preset and read
 * that value. Input goes through tap, touch and press helpers, and results are read from GUI.shown
 * and Application.loadedLevelName.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Missions, the mission menu and the credits.</summary>
public class MissionTests : SceneTest {
  Level level;
  Wallet wallet;

  void openLevel(bool showCredits = false) {
    level = Scenes.level("TestLevel");
    level.showCredits = showCredits;
    wallet = level.player.GetComponent<Wallet>();
    Scene.Run(1);
  }

  static Period period(Component on, int seconds) {
    var period = on.gameObject.AddComponent<Period>();
    period.duration = seconds;
    return period;
  }

  /// <summary>
  /// A 90-second spawn makes the briefing show 1:30 beside the $1000/$5000 funds label. While the
  /// briefing is open, PlayerEye is disabled and a touch leaves the selection at y 100. After OK
  /// the same touch moves it to a cell at y 10, and the menu icon reopens the briefing.
  /// </summary>
  [Fact]
  public void theBriefingPausesInputUntilOkAndTheStatusPaneShowsTheTexts() {
    level = Scenes.level("TestLevel");
    level.scenario = level.gameObject.AddComponent<Scenario>();
    level.scenario.spawnPeriod = period(level, 1);
    level.scenario.gameObject.AddComponent<Spawn>().delay = 90;
    Scene.Run(1);
    Assert.Contains("window: TestLevel", GUI.shown);
    // The countdown and funds labels are expected as the third and fourth GUI entries.
    Assert.Equal(new[] { "label: 1:30", "label: $1000/$5000" }, GUI.shown.Skip(2).Take(2));
    Assert.False(level.player.GetComponent<PlayerEye>().enabled);
    var selection = Resources.FindObjectsOfTypeAll(typeof(Selection)).Cast<Selection>().Single();
    touch(640, 360, 8);
    Assert.Equal(100, selection.transform.position.y);
    press("OK");
    Scene.Run(1);
    Assert.DoesNotContain("window: TestLevel", GUI.shown);
    Assert.True(level.player.GetComponent<PlayerEye>().enabled);
    touch(640, 360, 8);
    Assert.Equal(10, selection.transform.position.y);
    press("MenuIcon");
    Scene.Run(1);
    Assert.Contains("window: TestLevel", GUI.shown);
  }

  /// <summary>
  /// Crediting 4000 takes the wallet from the 1000 shown in the briefing to 5000, but Success
  /// appears only after the Iron sale too, so every victory condition must hold. Winning stores
  /// "OK" under the level name. Keep Building closes the window, and Quit loads the menu.
  /// </summary>
  [Fact]
  public void allVictoryConditionsWinStoreOkAndQuitLoadsTheMenuOrTheCredits() {
    openLevel();
    var sold = level.gameObject.AddComponent<SoldPayloadsCondition>();
    sold.sales = level.player.GetComponent<SalesStats>();
    sold.payload = Payload.Type.Iron;
    sold.goal = 1;
    level.victoryConditions.Add(sold);
    wallet.credit(4000);
    Scene.Run(2);
    Assert.DoesNotContain("window: Success", GUI.shown);
    sold.sales.add(Payload.Type.Iron);
    Scene.Run(2);
    Assert.Contains("window: Success", GUI.shown);
    Assert.Equal("OK", PlayerPrefs.GetString("TestLevel"));
    press("Keep Building");
    Scene.Run(1);
    Assert.DoesNotContain("window: Success", GUI.shown);
    press("MenuIcon");
    press("Quit");
    Assert.Equal("Menu", Application.loadedLevelName);

    // With showCredits set, Quit after a win loads Mimas instead of the menu.
    openLevel(true);
    wallet.credit(4000);
    Scene.Run(2);
    press("Quit");
    Assert.Equal("Mimas", Application.loadedLevelName);
  }

  /// <summary>
  /// A 2-second time limit counts down from 0:02. Passing it shows Failure at 0:00. Restart reloads
  /// TestLevel, and no "OK" is stored, so reading the level's key gives an empty string.
  /// </summary>
  [Fact]
  public void anyFailureConditionLosesAndRestartReloadsTheLevel() {
    openLevel();
    var time = level.gameObject.AddComponent<TimeLimitCondition>();
    time.duration = period(level, 2);
    level.failureConditions.Add(time);
    Scene.Run(2);
    Assert.Contains("label: 0:02", GUI.shown);
    Scene.RunSeconds(2.1f);
    Assert.Contains("window: Failure", GUI.shown);
    Assert.Contains("label: 0:00", GUI.shown);
    press("Restart");
    Assert.Equal("TestLevel", Application.loadedLevelName);
    Assert.Equal("", PlayerPrefs.GetString("TestLevel"));
  }

  [Fact]
  public void missionConditionRules() {
    var wallet = make<Wallet>();
    var funds = wallet.gameObject.AddComponent<FundsCondition>();
    funds.wallet = wallet;
    funds.goal = 1000;
    // A new wallet already meets a 1000 goal, and a debit of 1 drops it to 999 and fails the goal.
    Assert.True(funds.satisfied());
    wallet.debit(1);
    Assert.False(funds.satisfied());
    Assert.Equal("$999/$1000", funds.text());

    var sold = wallet.gameObject.AddComponent<SoldPayloadsCondition>();
    sold.sales = wallet.gameObject.AddComponent<SalesStats>();
    sold.goal = 2;
    sold.payload = Payload.Type.Steel;
    // Only Steel sales count toward the Steel goal, so one Steel and one Iron give 1/2.
    sold.sales.add(Payload.Type.Steel);
    sold.sales.add(Payload.Type.Iron);
    Assert.False(sold.satisfied());
    Assert.Equal("1/2", sold.text());
    Assert.Equal("Sell at least 2 Steel", sold.description());

    var enemy = make<Enemy>();
    var nests = enemy.gameObject.AddComponent<RemainingNestsCondition>();
    nests.enemy = enemy;
    nests.delay = 5;
    var destroy = enemy.gameObject.AddComponent<DestroyBuildingCondition>();
    destroy.buildingId = "Hive";
    var protect = enemy.gameObject.AddComponent<ProtectBuildingCondition>();
    protect.buildingId = "Port";
    protect.minimum = 2;
    var hive = new GameObject("Hive 1") { tag = "Nest" };
    new GameObject("Port A") { tag = "Building" };
    var port = new GameObject("Port B") { tag = "Building" };
    new GameObject("Portal") { tag = "Nest" };
    Scene.Run(1);
    Assert.False(nests.satisfied());
    Assert.Equal("Destroy all nests", nests.description());
    // At about 3.1 s nothing has been removed and no condition holds. At about 5.1 s, after the
    // hive is destroyed, the nests condition holds once its 5-second delay has passed. The destroy
    // and protect conditions reflect the removals only a further 1.1 s later.
    Scene.RunSeconds(3.1f);
    Assert.False(destroy.satisfied());
    Assert.False(protect.satisfied());
    Object.Destroy(hive);
    Object.Destroy(port);
    Scene.RunSeconds(2);
    Assert.True(nests.satisfied());
    Assert.False(destroy.satisfied());
    Assert.False(protect.satisfied());
    Scene.RunSeconds(1.1f);
    Assert.True(destroy.satisfied());
    // With two Port buildings and minimum 2, protect is unsatisfied. Once one is destroyed it
    // becomes satisfied, and its text is 1.
    Assert.True(protect.satisfied());
    Assert.Equal("1", protect.text());
  }

  GameObject main;
  Campaign campaign;
  FloatingLabel europa, green, bridge;
  Material success;

  /// <summary>
  /// Each label hangs under a hub transform, with a renderer and a box collider for taps. It points
  /// at the menu item it opens and at the owner object whose activity it follows. It also gets the
  /// success material and prototypes for its base and its line to the hub.
  /// </summary>
  FloatingLabel label(string name, Vector3 at, Transform hub, MenuItem item, GameObject owner) {
    var label = make<FloatingLabel>(name);
    label.gameObject.layer = 12;
    label.transform.parent = hub;
    label.transform.position = at;
    label.gameObject.AddComponent<MeshRenderer>();
    label.gameObject.AddComponent<BoxCollider>();
    label.item = item;
    label.owner = owner;
    label.successMaterial = success;
    label.baseRadius = 1;
    label.lineBase = prototype<MeshRenderer>("Base").gameObject;
    var line = prototype<MeshFilter>("Line");
    line.gameObject.AddComponent<MeshRenderer>();
    label.line = line.gameObject;
    return label;
  }

  /// <summary>The title screen, one moon's campaign and two of its missions, the second needing the first.</summary>
  void menuScene() {
    success = new Material { name = "Success" };
    var finger = make<MenuFinger>("Finger");
    main = new GameObject("Main");
    // The title and campaign cameras share position and orthographic size, so taps at a label's
    // world position work the same from either.
    main.AddComponent<Camera>().orthographicSize = 10;
    main.transform.position = new Vector3(0, 0, -50);
    main.AddComponent<CampaignSelector>().finger = finger;
    var moon = new GameObject("Europa");
    campaign = make<Campaign>("Campaign");
    campaign.transform.parent = moon.transform;
    campaign.gameObject.AddComponent<Camera>().orthographicSize = 10;
    campaign.transform.position = new Vector3(0, 0, -50);
    campaign.main = main;
    campaign.finger = finger;
    // The campaign starts inactive. Tapping the Europa label is what activates it and deactivates
    // the title.
    campaign.gameObject.SetActive(false);
    var first = make<Mission>("EuropaGreenLevel");
    first.transform.parent = moon.transform;
    var second = make<Mission>("EuropaBridgeLevel");
    second.transform.parent = moon.transform;
    // The bridge mission is expected to become available only once EuropaGreenLevel is stored as
    // won.
    second.requiredLevel = "EuropaGreenLevel";
    var hub = new GameObject("Jupiter").transform;
    europa = label("EuropaLabel", new Vector3(5, 0, 0), hub, campaign, main);
    green = label("GreenLabel", new Vector3(-5, 0, 0), moon.transform, first, campaign.gameObject);
    bridge = label("BridgeLabel", new Vector3(0, 5, 0), moon.transform, second, campaign.gameObject);
  }

  [Fact]
  public void labelsFollowTheirOwnerAndATapOpensACampaignOrLoadsAMission() {
    menuScene();
    Scene.Run(1);
    // Before any tap, only labels owned by the active title object show. The green label, owned by
    // the inactive campaign, has its renderer and collider off.
    Assert.True(europa.renderer.enabled);
    Assert.False(green.renderer.enabled);
    Assert.False(green.collider.enabled);
    // The hub is at the origin and the Europa label at (5, 0, 0). A base radius of 1 along that
    // direction puts the base clone at (1, 0, 0) under the hub, and the line runs from the label
    // back to the hub.
    var baseInstance = all<MeshRenderer>().Single(r => r.name == "Base(Clone)" && r.transform.parent == europa.transform.parent);
    Assert.Equal(new Vector3(1, 0, 0), baseInstance.transform.position);
    Assert.Same(europa.transform.parent, baseInstance.transform.parent);
    var line = all<MeshFilter>().Single(f => f.name == "Line(Clone)" && f.transform.parent == europa.transform.parent);
    Assert.Equal(new[] { new Vector3(5, 0, 0), Vector3.zero }, line.mesh.vertices);

    tap(main.camera, europa.transform.position);
    Assert.False(main.activeSelf);
    Assert.True(campaign.gameObject.activeSelf);
    Assert.False(campaign.completed());
    Assert.False(europa.renderer.enabled);
    Assert.True(green.renderer.enabled);
    Assert.False(bridge.renderer.enabled);
    press("Back to Jupiter");
    Assert.True(main.activeSelf);
    Assert.False(campaign.gameObject.activeSelf);

    tap(main.camera, europa.transform.position);
    Scene.Run(1);
    tap(main.camera, green.transform.position);
    Assert.Equal("EuropaGreenLevel", Application.loadedLevelName);
  }

  [Fact]
  public void aWonMissionIsCompletedAndUnlocksTheNext() {
    // "OK" is stored under EuropaGreenLevel before the scene is built. As a result the green label
    // uses the success material, and the bridge mission, which requires it, becomes available and
    // visible without the success material.
    PlayerPrefs.SetString("EuropaGreenLevel", "OK");
    menuScene();
    Scene.Run(1);
    Assert.NotSame(success, europa.renderer.material);
    tap(main.camera, europa.transform.position);
    Assert.Same(success, green.renderer.material);
    Assert.True(green.item.completed());
    Assert.True(bridge.item.available());
    Assert.True(bridge.renderer.enabled);
    Assert.NotSame(success, bridge.renderer.material);
    tap(main.camera, bridge.transform.position);
    Assert.Equal("EuropaBridgeLevel", Application.loadedLevelName);
  }

  [Fact]
  public void theTitleScreenOpensTheStorePagesAndTheMenuLoadsAPickedMission() {
    menuScene();
    Scene.Run(1);
    // The title shows exactly two buttons, read from GUI.shown by removing the 8-character
    // "button: " prefix. Pressing both must open two distinct URLs with the same details prefix.
    var buttons = GUI.shown.Where(l => l.StartsWith("button: ")).Select(l => l.Substring(8)).ToArray();
    Assert.Equal(2, buttons.Length);
    press(buttons[0]);
    press(buttons[1]);
    Assert.Equal(2, Application.openedURLs.Distinct().Count());
    Assert.All(Application.openedURLs, url => Assert.StartsWith("market://details?id=", url));
    Scene.Clear();

    Scenes.menu();
    // The menu resets a time scale of 0.5 to 1 and lists one item for each level across the four
    // moons' lists.
    Time.timeScale = 0.5f;
    Scene.Run(1);
    Assert.Equal(1, Time.timeScale);
    Assert.Equal(Scenes.europa.Length + Scenes.io.Length + Scenes.callisto.Length + Scenes.ganymede.Length, GUI.shown.Count(l => l.StartsWith("item: ")));
    press("NahHunteLevel");
    Assert.Equal("NahHunteLevel", Application.loadedLevelName);
  }

  [Fact]
  public void anOrbiterTurnsWithADragAndKeepsFacingItsCentre() {
    var finger = make<MenuFinger>();
    var centre = new GameObject("Centre");
    var orbiter = make<Orbiter>();
    orbiter.transform.parent = centre.transform;
    orbiter.transform.position = new Vector3(0, 0, -10);
    orbiter.finger = finger;
    // Eleven samples: one Began at x 100, then ten Moved frames each dragging 50 pixels right, 500
    // pixels in total. The orbiter must stay 10 units from the centre, swing to negative x and
    // keep its forward pointing at the centre.
    for (int i = 0; i < 11; i++) {
      Input.SetTouches(new Touch { position = new Vector2(100 + 50 * i, 100), deltaPosition = new Vector2(i == 0 ? 0 : 50, 0), phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved });
      Scene.Run(1);
    }
    Assert.Equal(10, orbiter.transform.position.magnitude, 3);
    Assert.True(orbiter.transform.position.x < -1);
    Assert.Equal(-orbiter.transform.position.normalized, orbiter.transform.forward);
    var two = new[] { new Touch { deltaPosition = new Vector2(4, 0), phase = TouchPhase.Moved }, new Touch { position = new Vector2(200, 0), deltaPosition = new Vector2(2, 0), phase = TouchPhase.Moved } };
    Input.SetTouches(two);
    Scene.Run(2);
    // With two touches moving 4 and 2 pixels, rotation is their mean, (3, 0). After setting only
    // the first touch, with no frame run, it reads zero.
    Assert.Equal(new Vector2(3, 0), finger.rotation());
    Input.SetTouches(two[0]);
    Assert.Equal(new Vector2(0, 0), finger.rotation());
    // The uv takes x and z of each end, so (1, 2, 3) gives (1, 3). The mesh is one line segment
    // with indices 0 and 1.
    var mesh = Line.fromTo(new Vector3(1, 2, 3), new Vector3(4, 5, 6));
    Assert.Equal(new[] { new Vector2(1, 3), new Vector2(4, 6) }, mesh.uv);
    Assert.Equal(new[] { 0, 1 }, mesh.GetIndices(0));
    Assert.Equal(MeshTopology.Lines, mesh.GetTopology(0));
  }

  [Fact]
  public void creditsShowEachTerrainUnderItsLineAndEndOnTheLogoLevel() {
    var credits = Scenes.credits();
    Scene.Run(1);
    var terrain = GameObject.FindWithTag("Terrain");
    Assert.Equal("SerapisTerrain", terrain.GetComponent<Terrain>().terrainData.name);
    string first = GUI.shown[0];
    Assert.StartsWith("label: ", first);
    // Each terrain stays for 12 seconds: the first label is unchanged at 11.9 s and replaced by
    // 12.1 s, when the single Terrain's data becomes MysiaSulciTerrain. At 12.1 + 216 = 228.1 s,
    // 19 swaps have passed, giving the twentieth terrain, TiamatSulcusTerrain. Its layout has a
    // mine at (-2, -12) and a spaceport as the last building.
    Scene.RunSeconds(11.9f);
    Assert.Equal(first, GUI.shown[0]);
    Scene.RunSeconds(0.2f);
    Assert.NotEqual(first, GUI.shown[0]);
    Assert.Equal("MysiaSulciTerrain", terrain.GetComponent<Terrain>().terrainData.name);
    Assert.Single(terrain.GetComponents<Terrain>());
    Scene.RunSeconds(12 * 18);
    Assert.Equal("TiamatSulcusTerrain", terrain.GetComponent<Terrain>().terrainData.name);
    Scene.Run(2);
    Assert.IsType<Mine>(credits.layer.selectCell(-2, -12).block);
    Assert.Equal("Spaceport(Clone)", all<BuildingBlock>().Last().name);
    press("Back to Jupiter");
    Assert.Equal("Menu", Application.loadedLevelName);
  }
}
