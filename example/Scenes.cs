// The start's scenes: what the engine's scene files and prefabs would hold, built in code from the
// game's own scripts and wired as the editor would. No game rules live here.
using System;
using System.Collections.Generic;
using UnityEditor;
using UnityEngine;

public static class Scenes {
  /// <summary>
  /// Level names end in "Level", which level() swaps for "Terrain" to pick the terrain data; the
  /// four arrays feed the Menu's mission lists.
  /// </summary>
  public static readonly string[] europa = { "EuropaGreenLevel", "EuropaBridgeLevel", "UlyssesMonsLevel", "NemoChasmaLevel", "IkaLabyrinthusLevel" };
  public static readonly string[] io = { "IoRocketryLevel", "LokiPateraLevel", "PrometheusCoreLevel", "DanubePlanumLevel", "EuboeaMontesLevel" };
  public static readonly string[] callisto = { "CallistoRoboticsLevel", "ValhallaRimLevel", "AsgardBasinLevel", "TindrCraterLevel", "GipulCatenaLevel" };
  public static readonly string[] ganymede = { "SerapisLevel", "MysiaSulciLevel", "TerahCatenaLevel", "NahHunteLevel", "TiamatSulcusLevel" };

  /// <summary>
  /// Only "Menu" and "Mimas" are special; every other name, known or not, builds a level scene.
  /// </summary>
  public static void build(string name) {
    if (name == "Menu") {
      menu();
    } else if (name == "Mimas") {
      credits();
    } else {
      level(name);
    }
  }

  /// <summary>
  /// The object is made a prefab at Assets/&lt;name&gt;.prefab first, then gets the component the
  /// caller fills in.
  /// </summary>
  public static T prototype<T>(string name) where T : Component {
    var o = new GameObject(name);
    PrefabUtility.CreatePrefab("Assets/" + name + ".prefab", o);
    return o.AddComponent<T>();
  }

  static T block<T>(string name, int price) where T : BuildingBlock {
    var block = prototype<T>(name);
    block.levelIncrease = 1;
    block.price = price;
    return block;
  }

  /// <summary>
  /// Two prototypes come out: the deposit, at price 0, and the payload it produces, named after the
  /// payload type, with a Rigidbody and a 0.5 box; mineral("Coal", Hydrocarbon) makes "Coal" and
  /// "Hydrocarbon".
  /// </summary>
  static Mineral mineral(string name, Payload.Type produce) {
    var deposit = block<Mineral>(name, 0);
    var payload = prototype<Payload>(produce.ToString());
    payload.type = produce;
    payload.gameObject.AddComponent<Rigidbody>();
    payload.gameObject.AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
    deposit.produce = payload.gameObject;
    return deposit;
  }

  public static Mine mine() {
    var mine = block<Mine>("Mine", 300);
    var o = mine.gameObject;
    mine.producer = o.AddComponent<PayloadFactory>();
    // The assembly field is cast back to RawAssembly on the next line to set requiredQuantity to
    // 0; producer, buffer and period all sit on the mine's own object.
    mine.producer.assembly = o.AddComponent<RawAssembly>();
    ((RawAssembly)mine.producer.assembly).requiredQuantity = 0;
    mine.producer.availablePayloads = o.AddComponent<PayloadBuffer>();
    mine.producer.production = o.AddComponent<Period>();
    return mine;
  }

  /// <summary>The terrain, tagged "Terrain", flat data, its construction layer and a collider on layer 10.</summary>
  public static ConstructionLayer terrain(string data) {
    var o = new GameObject("Terrain") { tag = "Terrain", layer = 10 };
    // With the box centred at (50, 5, 50) and sized 100 by 10 by 100, this position lays the
    // collider over -50..50 on x and z, around the world origin.
    o.transform.position = new Vector3(-50, 0, -50);
    var terrain = o.AddComponent<Terrain>();
    // Resources.Load gives null for a missing file, so an unknown level falls back to
    // SerapisTerrain; "NahHunteLevel" asks for "Terrains/NahHunteTerrain" first.
    terrain.terrainData = (TerrainData)(Resources.Load("Terrains/" + data) ?? Resources.Load("Terrains/SerapisTerrain"));
    var box = o.AddComponent<BoxCollider>();
    box.center = new Vector3(50, 5, 50);
    box.size = new Vector3(100, 10, 100);
    var layer = o.AddComponent<ConstructionLayer>();
    layer.terrain = terrain;
    return layer;
  }

  public static Builder builder(ConstructionLayer layer) {
    var o = new GameObject("Builder");
    // The object is switched on only after its prototypes are set; in Unity a component on an
    // inactive object gets no Awake or OnEnable until activation, so the Builder starts fully
    // wired.
    o.SetActive(false);
    var b = o.AddComponent<Builder>();
    b.constructionLayer = layer;
    b.coalMineral = mineral("Coal", Payload.Type.Hydrocarbon);
    b.ironMineral = mineral("Iron", Payload.Type.Iron);
    b.silicatesMineral = mineral("Silicates", Payload.Type.Silicates);
    b.rareEarthsMineral = mineral("RareEarths", Payload.Type.RareEarths);
    b.minePrototype = mine();
    b.conveyorPrototype = block<BuildingBlock>("Conveyor", 100);
    b.splitterPrototype = block<BuildingBlock>("Splitter", 150);
    b.spaceportPrototype = block<BuildingBlock>("Spaceport", 1000);
    b.cradlePrototype = block<BuildingBlock>("Cradle", 400);
    b.millPrototype = block<BuildingBlock>("Mill", 500);
    b.furnacePrototype = block<BuildingBlock>("Furnace", 600);
    b.armoryPrototype = block<BuildingBlock>("Armory", 800);
    b.assemblerPrototype = block<BuildingBlock>("Assembler", 700);
    b.triangulatorPrototype = block<BuildingBlock>("Triangulator", 900);
    b.emitterPrototype = block<BuildingBlock>("Emitter", 1200);
    o.SetActive(true);
    return b;
  }

  /// <summary>
  /// A level scene: terrain, builder, the player with its camera rig, the selection with its four
  /// arrows, the construction menu, and the Level named after the scene with its level script.
  /// </summary>
  public static Level level(string name) {
    var layer = terrain(name.Replace("Level", "Terrain"));
    var b = builder(layer);

    var player = new GameObject("Player") { tag = "Player" };
    // The player hovers at height 50 with its Camera on a child turned 90 degrees about x, so it
    // looks straight down.
    player.transform.position = new Vector3(0, 50, 0);
    var wallet = player.AddComponent<Wallet>();
    player.AddComponent<SalesStats>();
    var finger = player.AddComponent<Finger>();
    var eye = player.AddComponent<PlayerEye>();
    eye.finger = finger;
    eye.magnifier = player.AddComponent<CameraZoom>();
    eye.rail = player.AddComponent<CameraDrag>();
    eye.pivot = player.AddComponent<CameraRotation>();
    eye.pivot.finger = finger;
    var lens = new GameObject("Eye");
    lens.transform.parent = player.transform;
    lens.transform.localPosition = Vector3.zero;
    lens.transform.localRotation = Quaternion.Euler(90, 0, 0);
    eye.lens = lens.AddComponent<Camera>();
    // An orthographic size of 20 shows 40 units over the 720-pixel screen height that Screen sets,
    // 18 pixels a unit.
    eye.lens.orthographicSize = 20;

    // The Selection waits at height 100, above the camera, until it is moved onto the map; it and
    // its arrows use layer 8.
    var square = new GameObject("Selection") { layer = 8 };
    square.transform.position = new Vector3(0, 100, 0);
    square.AddComponent<AudioSource>();
    square.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.4f, 1.6f);
    var selection = square.AddComponent<Selection>();
    selection.playerMoney = wallet;
    // The Highlighter must be the first child: Program.report skips the selection's first child by
    // index.
    var highlighter = new GameObject("Highlighter");
    highlighter.transform.parent = square.transform;
    highlighter.AddComponent<MeshRenderer>();
    selection.highlighter = highlighter.transform;
    selection.gridElement = prototype<MeshRenderer>("GridElement").transform;
    // Each arrow sits 1.5 units from the centre, North at -z, East at -x, South at +z and West at
    // +x, with a 0.8 by 0.4 by 0.8 box.
    var arrows = new Dictionary<Direction, Vector3> {
      { Direction.North, new Vector3(0, 0, -1.5f) }, { Direction.East, new Vector3(-1.5f, 0, 0) },
      { Direction.South, new Vector3(0, 0, 1.5f) }, { Direction.West, new Vector3(1.5f, 0, 0) } };
    foreach (var arrow in arrows) {
      var o = new GameObject(arrow.Key + "Arrow") { layer = 8 };
      o.transform.parent = square.transform;
      o.transform.localPosition = arrow.Value;
      o.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.4f, 0.8f);
      var selectionArrow = o.AddComponent<SelectionArrow>();
      selectionArrow.selection = selection;
      selectionArrow.direction = arrow.Key;
    }
    finger.eye = eye;
    finger.selection = selection;
    finger.constructionLayer = layer;

    var menu = new GameObject("ConstructionMenu");
    menu.AddComponent<AudioSource>();
    var constructionMenu = menu.AddComponent<ConstructionMenu>();
    constructionMenu.selection = selection;
    // Ten prototypes are offered in this order; the emitter and the four minerals are built for
    // the Builder but left out of the menu.
    constructionMenu.availableBuildingBlocks = new List<BuildingBlock> { b.conveyorPrototype, b.splitterPrototype, b.minePrototype,
      b.cradlePrototype, b.millPrototype, b.furnacePrototype, b.assemblerPrototype, b.armoryPrototype, b.triangulatorPrototype, b.spaceportPrototype };

    var o2 = new GameObject(name);
    var level = o2.AddComponent<Level>();
    level.player = player;
    level.menuIcon = new Texture2D(1, 1) { name = "MenuIcon" };
    // victoryConditions gets one FundsCondition on the player's wallet, with a goal of 5000.
    var funds = o2.AddComponent<FundsCondition>();
    funds.wallet = wallet;
    funds.goal = 5000;
    level.victoryConditions.Add(funds);
    // A type named exactly as the scene, in Level's assembly, is taken as the level script: it is
    // added to the Level object and its field b is set to the builder; with no such type, only the
    // Level is there.
    Type script = typeof(Level).Assembly.GetType(name);
    if (script != null) script.GetField("b").SetValue(o2.AddComponent(script), b);
    return level;
  }

  public static Menu menu() {
    var menu = new GameObject("Menu").AddComponent<Menu>();
    menu.europaMissions = europa;
    menu.ioMissions = io;
    menu.callistoMissions = callisto;
    menu.ganymedeMissions = ganymede;
    return menu;
  }

  public static Credits credits() {
    // The credits get a bare construction layer with no terrain, and a builder built on it.
    var layer = new GameObject("ConstructionLayer").AddComponent<ConstructionLayer>();
    var credits = new GameObject("Credits").AddComponent<Credits>();
    credits.layer = layer;
    credits.builder = builder(layer);
    return credits;
  }
}
