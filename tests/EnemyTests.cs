/*
 * Tests enemy waves, targeting, hunters, towers and structures in a simulated scene. Static
 * helpers build tagged objects, Target components, hunter prototypes with a Drive plus the extra
 * parts breeders and raiders need, payload factories, structures and towers. enemyScene fills the
 * layer, enemy and targeting fields with a complete enemy: coordinated targeting with a delay and
 * a dummy prototype, breeder and raider prototypes, a nest prototype carrying one factory for
 * each, and a 6-unit square spawn area at (10, 0, 10). Tests that use those fields call enemyScene
 * first; the others build only what they need.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Enemy waves, enemy behaviour and defence.</summary>
public class EnemyTests : SceneTest {
  ConstructionLayer layer;
  Enemy enemy;
  CoordinatedTargeting targeting;

  /// <summary>
  /// Name and tag are the same string. A BoxCollider is added unless collider is false, so
  /// trigger-based components such as proximity targeting and bombs have something to detect.
  /// </summary>
  static GameObject tagged(string tag, Vector3 at, bool collider = true) {
    var o = new GameObject(tag) { tag = tag };
    o.transform.position = at;
    if (collider) o.AddComponent<BoxCollider>();
    return o;
  }

  static Target target(GameObject on, params string[] tags) {
    var target = on.AddComponent<Target>();
    target.targetTags = tags.ToList();
    return target;
  }

  /// <summary>
  /// Breeder and Raider are both Hunters but need different wiring, so the as-casts choose the
  /// branch, and a plain Hunter skips both. Every hunter built here targets Victim-tagged objects.
  /// A breeder gets a one-second breeding cycle and has its own object as its produce. A raider
  /// gets a second Target on the same object that looks for the Nest tag, plus a cargo buffer and a
  /// cargo mesh.
  /// </summary>
  static T hunter<T>(string name) where T : Hunter {
    var hunter = prototype<T>(name);
    hunter.target = target(hunter.gameObject, "Victim");
    var drive = hunter.gameObject.AddComponent<Drive>();
    var breeder = hunter as Breeder;
    if (breeder != null) {
      breeder.drive = drive;
      breeder.breedingCycle = hunter.gameObject.AddComponent<Period>();
      breeder.breedingCycle.duration = 1;
      breeder.produce = hunter.gameObject;
    }
    var raider = hunter as Raider;
    if (raider != null) {
      raider.drive = drive;
      raider.nest = target(hunter.gameObject, "Nest");
      raider.cargo = hunter.gameObject.AddComponent<PayloadBuffer>();
      raider.cargoMesh = hunter.gameObject.AddComponent<MeshRenderer>();
    }
    return hunter;
  }

  /// <summary>
  /// Every part goes on the same object: the RawAssembly with the required quantity, the
  /// PayloadBuffer of available payloads and a one-second production Period.
  /// </summary>
  static PayloadFactory factory(GameObject on, int required, GameObject produce) {
    var factory = on.AddComponent<PayloadFactory>();
    var assembly = on.AddComponent<RawAssembly>();
    assembly.requiredQuantity = required;
    factory.assembly = assembly;
    factory.availablePayloads = on.AddComponent<PayloadBuffer>();
    factory.production = on.AddComponent<Period>();
    factory.production.duration = 1;
    factory.produce = produce;
    return factory;
  }

  /// <summary>The enemy as a scene holds it: a root object named "Enemy", its prototypes and area.</summary>
  void enemyScene() {
    layer = Scenes.terrain("SerapisTerrain");
    enemy = make<Enemy>("Enemy");
    targeting = enemy.gameObject.AddComponent<CoordinatedTargeting>();
    targeting.delay = enemy.gameObject.AddComponent<SystemDelay>();
    // The dummy prototype is what coordinated targeting hands out when a prey is already taken, as
    // the coordinated targeting test checks.
    targeting.dummyPrototype = prototype<RandomDummy>("Dummy").gameObject;
    enemy.targeting = targeting;
    enemy.breeder = hunter<Breeder>("Breeder");
    enemy.raider = hunter<Raider>("Raider");
    enemy.spawnEffect = prototype<Light>("Effect").gameObject;
    // The nest prototype has two factories on one object, one producing raiders and one producing
    // breeders, each with a required quantity of 1. Its trigger collider sits beside them.
    var nest = prototype<BuildingBlock>("Nest");
    nest.levelIncrease = 1;
    var nester = nest.gameObject.AddComponent<Nest>();
    nester.raiderFactory = factory(nest.gameObject, 1, enemy.raider.gameObject);
    nester.breederFactory = factory(nest.gameObject, 1, enemy.breeder.gameObject);
    nest.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    enemy.nest = nest;
    var area = make<SquareArea>();
    // With side 6 at this position, spawned breeders are later expected within 4 units of (10, 10)
    // on x and z.
    area.transform.position = new Vector3(10, 0, 10);
    area.side = 6;
    enemy.spawnArea = area;
  }

  /// <summary>
  /// Two Spawn components run in order. The first, 2 seconds in, is expected to place a single nest
  /// and no breeders. The second, 3 seconds after that, places no nest, two breeders and one
  /// raider. The description counts down to the next spawn and shows "---" once none remain.
  /// </summary>
  [Fact]
  public void aScenarioRunsEachSpawnAfterItsDelayAndCountsDown() {
    enemyScene();
    var scenario = make<Scenario>();
    scenario.enemy = enemy;
    scenario.spawnPeriod = scenario.gameObject.AddComponent<Period>();
    var first = scenario.gameObject.AddComponent<Spawn>();
    first.delay = 2;
    first.raiders = 0;
    var second = scenario.gameObject.AddComponent<Spawn>();
    second.delay = 3;
    second.nests = 0;
    second.breeders = 2;
    second.raiders = 1;
    Scene.Run(1);
    // After the first spawn the countdown reads 0:03 rather than 0:01. Each delay is therefore
    // counted from the previous spawn, so the second spawn fires about 5 seconds in.
    Assert.Equal("0:02", scenario.description().text);
    Scene.RunSeconds(2.1f);
    Assert.Single(enemy.nests);
    Assert.Empty(all<Breeder>());
    Assert.Equal("0:03", scenario.description().text);
    Scene.RunSeconds(3);
    Assert.Equal(2, all<Breeder>().Length);
    var raider = all<Raider>().Single();
    // A spawned raider must carry the enemy's coordinated targeting in its Target, not a Target of
    // its own making.
    Assert.Same(targeting, raider.target.targeting);
    Assert.Equal(13, raider.transform.position.y, 0);
    Assert.All(all<Breeder>(), b => Assert.True(Mathf.Abs(b.transform.position.x - 10) <= 4 && Mathf.Abs(b.transform.position.z - 10) <= 4));
    Assert.Equal("---", scenario.description().text);
    // Two Effect clones are expected after the spawns and none two seconds later, so spawn effects
    // remove themselves within that time.
    Assert.Equal(2, all<Light>().Count(l => l.name == "Effect(Clone)"));
    Scene.RunSeconds(2);
    Assert.DoesNotContain(all<Light>(), l => l.name == "Effect(Clone)");
  }

  [Fact]
  public void nestsGoOnlyOnCellsTheyMayStackOnAndAreasGiveUp() {
    enemyScene();
    var square = (SquareArea)enemy.spawnArea;
    // Side 0 shrinks the area to its single cell at (10, 10). That cell is then covered with iron,
    // so spawnNest finds no allowed cell and no nest is added.
    square.side = 0;
    Scene.Run(1);
    Scenes.builder(layer).set(10, 10).iron();
    enemy.spawnNest();
    Scene.Run(1);
    Assert.Empty(enemy.nests);

    // Seeding Random makes the composite area's pick repeatable. Only the free area's cell at
    // (-20, -20) can take the nest, and the nest is expected there at y 10.
    Random.InitState(7);
    var free = make<SquareArea>();
    free.transform.position = new Vector3(-20, 0, -20);
    free.side = 0;
    var composite = make<CompositeArea>();
    composite.areas = new List<CellArea> { square, free };
    enemy.spawnArea = composite;
    Scene.Run(1);
    enemy.spawnNest();
    Scene.Run(1);
    Assert.Equal(new Vector3(-20, 10, -20), enemy.nests.Single().transform.position);
    // An empty CompositeArea reports false from randomCell even when the predicate accepts every
    // cell.
    Assert.False(new CompositeArea().randomCell(cell => true));
    int calls = 0;
    // Times passes the indices 0, 1 and 2, so calls accumulates 1 + 2 + 3 = 6.
    3.Times(i => calls += i + 1);
    Assert.Equal(6, calls);
  }

  /// <summary>
  /// A spawned nest must register with the enemy, offer a Victim that stands on it as a target, and
  /// give its produced raider the enemy's coordinated targeting. When the nest is destroyed it must
  /// leave the enemy's list. An Emitter's produced breeder must also receive that targeting.
  /// </summary>
  [Fact]
  public void nestsRegisterProposeIntrudersAndHandTargetingToTheirProduce() {
    enemyScene();
    Scene.Run(1);
    enemy.spawnNest();
    Scene.Run(1);
    var nest = enemy.nests.Single();
    var victim = tagged("Victim", nest.transform.position);
    tagged("Raider", nest.transform.position);
    Scene.Run(1);
    // A Raider-tagged object also stands on the nest, but asking for the Victim tag must return
    // the victim itself.
    Assert.Same(victim, targeting.selectTarget(Vector3.zero, new List<string> { "Victim" }));
    // One Iron payload in the raider factory's buffer is expected to yield a raider within 1.1
    // seconds, placed within 0.5 of the point one unit below the nest.
    nest.raiderFactory.availablePayloads.add(Payload.Type.Iron);
    Scene.RunSeconds(1.1f);
    var produced = all<Raider>().Single();
    Assert.True((nest.transform.position - Vector3.up - produced.transform.position).magnitude < 0.5f);
    Assert.Same(targeting, produced.target.targeting);
    Object.Destroy(nest.gameObject);
    Scene.Run(1);
    Assert.Empty(enemy.nests);

    var emitter = make<Emitter>();
    // The emitter's breeder factory has a required quantity of 0 and receives no payload, yet a
    // breeder is still expected after 1.1 seconds.
    emitter.breederFactory = factory(emitter.gameObject, 0, enemy.breeder.gameObject);
    Scene.RunSeconds(1.1f);
    Assert.Same(targeting, all<Breeder>().Single().target.targeting);
  }

  /// <summary>
  /// Target picks by tag order, Defender before Victim, and re-picks at most once a second. A
  /// victim created at 0.5 s is not seen at 0.9 s but is seen at 1.1 s. After the victim is
  /// destroyed and a defender added, the next re-pick switches to the defender.
  /// </summary>
  [Fact]
  public void targetsAreChosenByTagPriorityAtMostOnceASecond() {
    var hunter = make<Target>("Hunter");
    hunter.targetTags = new List<string> { "Defender", "Victim" };
    Scene.RunSeconds(0.5f);
    var victim = tagged("Victim", Vector3.zero);
    Scene.RunSeconds(0.4f);
    Assert.False(hunter.condition(t => true));
    Scene.RunSeconds(0.2f);
    Assert.True(hunter.condition(t => t == victim));
    Assert.True(hunter.inRange());
    var defender = tagged("Defender", Vector3.zero);
    Object.Destroy(victim);
    Scene.RunSeconds(1.1f);
    Assert.True(hunter.condition(t => t == defender));
  }

  /// <summary>
  /// A proposed prey goes to one hunter only. A second request with the same tags gets a Dummy
  /// clone, and proposing the taken prey again does not free it; release does. Ten seconds later an
  /// unproposed Building is still found by its tag, the earlier dummy has been destroyed, and the
  /// building counts as in range.
  /// </summary>
  [Fact]
  public void coordinatedTargetingHandsEachPreyToOneHunterElseADummy() {
    enemyScene();
    Scene.Run(1);
    var victim = tagged("Victim", Vector3.zero);
    targeting.propose(victim);
    var tags = new List<string> { "Defender", "Victim" };
    Assert.Same(victim, targeting.selectTarget(Vector3.zero, tags));
    var dummy = targeting.selectTarget(Vector3.zero, tags);
    Assert.Equal("Dummy(Clone)", dummy.name);
    targeting.propose(victim);
    Assert.NotSame(victim, targeting.selectTarget(Vector3.zero, tags));
    targeting.release(victim);
    Assert.Same(victim, targeting.selectTarget(Vector3.zero, tags));
    var building = tagged("Building", Vector3.zero);
    Scene.RunSeconds(10.1f);
    Assert.Same(building, targeting.selectTarget(Vector3.zero, new List<string> { "Building" }));
    Assert.True(dummy == null);
    Assert.True(targeting.inRange(Vector3.zero, building));
  }

  /// <summary>
  /// Only Raider-tagged objects inside the trigger are candidates. The raider at the origin is
  /// chosen, the raider at x 5 is out of range, and the Victim's tag is not listed. Moving the
  /// chosen raider to x 9 leaves nothing to select.
  /// </summary>
  [Fact]
  public void proximityTargetingPicksWhatEnteredItsTrigger() {
    var proximity = make<ProximityTargeting>();
    proximity.tags = new List<string> { "Raider" };
    proximity.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    var outside = tagged("Raider", new Vector3(5, 0, 0));
    var other = tagged("Victim", Vector3.zero);
    var raider = tagged("Raider", Vector3.zero);
    Scene.Run(2);
    var tags = new List<string> { "Raider" };
    Assert.Same(raider, proximity.selectTarget(Vector3.zero, tags));
    Assert.False(proximity.inRange(Vector3.zero, outside));
    raider.transform.position = new Vector3(9, 0, 0);
    Scene.Run(1);
    Assert.Null(proximity.selectTarget(Vector3.zero, tags));
  }

  /// <summary>
  /// A raider starting at (-10, 11, 0) must head toward the victim at x 30 while cruising between
  /// 11.5 and 15 and never dropping below 10.9. It must then end within 6 units of the victim and
  /// below 13. Once it holds Iron, its cargo mesh shows and it heads back toward the nest at x -40.
  /// </summary>
  [Fact]
  public void raidersDriveToTheirTargetAtAltitudeAndHomeWithCargo() {
    enemyScene();
    var raider = (Raider)Object.Instantiate(enemy.raider, new Vector3(-10, 11, 0), Quaternion.identity);
    var victim = tagged("Victim", new Vector3(30, 10, 0));
    var home = tagged("Nest", new Vector3(-40, 10, 0));
    // lowest starts at 100, above any height the raider reaches, so the first sample replaces it.
    float lowest = 100;
    for (int i = 0; i < 200; i++) {
      Scene.Run(1);
      lowest = Mathf.Min(lowest, raider.transform.position.y);
    }
    Assert.True(raider.transform.position.x > 0);
    Assert.False(raider.cargoMesh.enabled);
    Assert.InRange(raider.transform.position.y, 11.5f, 15);
    Scene.RunSeconds(8);
    Assert.True((raider.transform.position - victim.transform.position).magnitude < 6);
    Assert.True(raider.transform.position.y < 13);
    Assert.True(lowest > 10.9f);
    raider.cargo.add(Payload.Type.Iron);
    Scene.RunSeconds(6);
    Assert.True(raider.cargoMesh.enabled);
    Assert.True(raider.transform.position.x < 10);
  }

  /// <summary>
  /// With a one-second cycle the breeder hits once per cycle. After 4.5 s the hits have gone from
  /// 20 to 16, and the fifth hit, by 5.6 s, leaves 15 and breeds a child that shares the parent's
  /// targeting. Performances.enemies then counts 2. With the count forced to 15, a newly
  /// instantiated raider is destroyed within two frames and the count stays at 15.
  /// </summary>
  [Fact]
  public void aBreederHitsOnceACycleBreedsEveryFifthHitAndTheCapRemovesExtras() {
    enemyScene();
    var victim = tagged("Victim", new Vector3(0, 10, 0));
    var structure = victim.AddComponent<Structure>();
    structure.hits = 20;
    var breeder = (Breeder)Object.Instantiate(enemy.breeder, new Vector3(0, 11.5f, 0), Quaternion.identity);
    breeder.followInstructionsOf(victim.AddComponent<GlobalTargeting>());
    Scene.RunSeconds(4.5f);
    Assert.Equal(16, structure.hits);
    Assert.Single(all<Breeder>());
    Scene.RunSeconds(1.1f);
    Assert.Equal(15, structure.hits);
    var child = all<Breeder>().Single(b => b != breeder);
    Assert.Same(breeder.target.targeting, child.target.targeting);
    Assert.Equal(2, Performances.enemies);

    Performances.enemies = 15;
    var extra = Object.Instantiate(enemy.raider, Vector3.zero, Quaternion.identity);
    Scene.Run(2);
    Assert.True(extra == null);
    Assert.Equal(15, Performances.enemies);
  }

  /// <summary>
  /// Each structure gets an Explosion prototype, so its destruction shows up as an Explosion clone.
  /// </summary>
  static Structure structure(GameObject on, int hits) {
    var structure = on.AddComponent<Structure>();
    structure.hits = hits;
    structure.explosion = prototype<Light>("Explosion").gameObject;
    return structure;
  }

  /// <summary>
  /// The tower targets Raider-tagged objects with a one-second reload and a charge indicator light.
  /// Its child Gun sits at the tower's own position and carries the Animation, LineRenderer and
  /// AudioSource that the shot checks read.
  /// </summary>
  static Tower towerAt(Vector3 at) {
    var tower = make<Tower>();
    tower.transform.position = at;
    tower.reloadPeriod = tower.gameObject.AddComponent<Period>();
    tower.reloadPeriod.duration = 1;
    tower.target = target(tower.gameObject, "Raider");
    tower.chargeIndicator = tower.gameObject.AddComponent<Light>();
    var gun = new GameObject("Gun");
    gun.transform.parent = tower.transform;
    gun.transform.localPosition = Vector3.zero;
    tower.gun = gun.AddComponent<Gun>();
    tower.gun.effect = gun.AddComponent<Animation>();
    tower.gun.lineRenderer = gun.AddComponent<LineRenderer>();
    gun.AddComponent<AudioSource>();
    tower.gameObject.AddComponent<BoxCollider>();
    return tower;
  }

  [Fact]
  public void aChargedTowerShootsItsTargetReloadsAndStopsWhenEmpty() {
    var tower = towerAt(new Vector3(1, 2, 3));
    var raider = structure(tagged("Raider", new Vector3(7, 8, 9)), 10);
    Scene.Run(3);
    // The first shot drops hits from 10 to 9, and the line renderer spans from the tower at (1, 2,
    // 3) to the raider at (7, 8, 9).
    Assert.Equal(9, raider.hits);
    Assert.Equal(new Vector3(1, 2, 3), tower.gun.lineRenderer.positions[0]);
    Assert.Equal(new Vector3(7, 8, 9), tower.gun.lineRenderer.positions[1]);
    Assert.True(tower.gun.effect.isPlaying);
    Assert.True(tower.gun.audio.isPlaying);
    // Within 0.9 s the reload has not elapsed, so hits stay at 9. Over the next 10 s only four
    // more shots land, 9 to 5, and the indicator goes dark, so the charge runs out after five
    // shots in all.
    Scene.RunSeconds(0.9f);
    Assert.Equal(9, raider.hits);
    Scene.RunSeconds(10);
    Assert.Equal(5, raider.hits);
    Assert.False(tower.chargeIndicator.enabled);

    var recharger = make<TowerRecharger>();
    recharger.transform.position = new Vector3(20, 0, 0);
    recharger.conversionRate = 1;
    recharger.feed = recharger.gameObject.AddComponent<PayloadBuffer>();
    recharger.rechargingLight = recharger.gameObject.AddComponent<Light>();
    recharger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    // With conversion rate 1, three Iron payloads light the recharger at intensity 3. Nine more
    // Steel payloads take it only to 5.
    recharger.feed.payloads.AddRange(new[] { Payload.Type.Iron, Payload.Type.Iron, Payload.Type.Iron });
    Scene.Run(1);
    Assert.Equal(3, recharger.rechargingLight.intensity);
    recharger.feed.payloads.AddRange(Enumerable.Repeat(Payload.Type.Steel, 9));
    Scene.Run(1);
    Assert.Equal(5, recharger.rechargingLight.intensity);
    // Once the tower is moved onto the recharger at (20, 0, 0), its indicator lights again. Within
    // the next 1.1 s it lands two more hits, 5 to 3.
    tower.transform.position = new Vector3(20, 0, 0);
    Scene.Run(1);
    Assert.Equal(5, recharger.rechargingLight.intensity);
    Assert.True(tower.chargeIndicator.enabled);
    Scene.RunSeconds(1.1f);
    Assert.Equal(3, raider.hits);
  }

  [Fact]
  public void structuresExplodeAtZeroHitsAndBombsBlowOnTaggedColliders() {
    var wall = structure(new GameObject("Wall"), 1);
    // Two hits from 1 leave 0, not -1, so hits stop at zero.
    wall.hit();
    wall.hit();
    Assert.Equal(0, wall.hits);
    // The wall survives until frames run. Then it is gone and exactly one Explosion clone exists,
    // and that clone disappears within 5 seconds.
    Scene.Run(2);
    Assert.True(wall == null);
    Assert.Single(all<Light>(), l => l.name == "Explosion(Clone)");
    Scene.RunSeconds(5);
    Assert.Empty(all<Light>());

    var bomb = make<Bomb>();
    bomb.transform.position = new Vector3(30, 0, 0);
    bomb.bombStructure = structure(bomb.gameObject, 1);
    bomb.targetTags = new List<string> { "Building" };
    bomb.gameObject.AddComponent<BoxCollider>().isTrigger = true;
    // The Rock-tagged object overlaps the bomb but does not set it off, because Rock is not among
    // targetTags. A Building with 3 hits does set it off, and both the bomb and the building are
    // destroyed while the rock survives.
    var rock = tagged("Rock", new Vector3(30, 0, 0));
    Scene.Run(2);
    Assert.True(bomb);
    var building = structure(tagged("Building", new Vector3(30, 0, 0)), 3);
    Scene.Run(2);
    Assert.True(bomb == null);
    Assert.True(building == null);
    Assert.True(rock);
  }
}
