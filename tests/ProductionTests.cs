/*
 * Tests that payloads are made, held, moved, consumed and sold by components in a scene, mostly by
 * setting up a few objects, running frames or seconds and checking buffers, positions and the
 * wallet. The static helpers build the pieces: solid payload bodies, buffers limited to given
 * types, a factory sharing its assembly's object with a one-second production period, buyers
 * preloaded with payloads to sell, and a tagged player wallet with sales stats. Objects that get
 * destroyed are checked by comparing them with null. Most tests only need the frames they run, not
 * any particular call order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Production, transport and selling.</summary>
public class ProductionTests : SceneTest {
  /// <summary>
  /// Creates a payload named after its type with a solid, non-trigger box collider at the given
  /// point.
  /// </summary>
  static Payload payload(Payload.Type type, Vector3 at) {
    var payload = make<Payload>(type.ToString());
    payload.type = type;
    payload.transform.position = at;
    body(payload);
    return payload;
  }

  /// <summary>
  /// Adds the buffer to the same object as the given component; with no types given the accepted
  /// list is empty.
  /// </summary>
  static PayloadBuffer buffer(Component on, params Payload.Type[] valid) {
    var buffer = on.gameObject.AddComponent<PayloadBuffer>();
    buffer.validPayloads = valid.ToList();
    return buffer;
  }

  [Fact]
  public void consumersTakeOnlyAcceptedPayloads() {
    // The consumer's 4-unit trigger box at the origin overlaps both payloads, and only the
    // accepted iron is taken and destroyed while the coal stays.
    var consumer = make<PayloadConsumer>();
    consumer.buffer = buffer(consumer, Payload.Type.Iron);
    body(consumer, true).size = new Vector3(4, 4, 4);
    var iron = payload(Payload.Type.Iron, Vector3.zero);
    var coal = payload(Payload.Type.Hydrocarbon, Vector3.up);
    Scene.Run(2);
    Assert.Equal(new[] { Payload.Type.Iron }, consumer.buffer.payloads);
    Assert.True(iron == null);
    Assert.True(coal);

    var pourer = make<BufferConsumer>();
    pourer.transform.position = new Vector3(20, 0, 0);
    pourer.buffer = buffer(pourer, Payload.Type.Steel);
    body(pourer, true);
    var cart = make<PayloadBuffer>();
    cart.payloads = new List<Payload.Type> { Payload.Type.Steel, Payload.Type.Iron, Payload.Type.Steel };
    // The cart touches the pourer only through a child collider placed at the pourer's x of 20.
    var wheel = new GameObject("Wheel");
    wheel.transform.parent = cart.transform;
    wheel.transform.localPosition = new Vector3(20, 0, 0);
    wheel.AddComponent<BoxCollider>();
    Scene.Run(1);
    // Both steels move across in order and the unaccepted iron stays behind in the cart.
    Assert.Equal(new[] { Payload.Type.Steel, Payload.Type.Steel }, pourer.buffer.payloads);
    Assert.Equal(new[] { Payload.Type.Iron }, cart.payloads);
  }

  /// <summary>
  /// The factory sits at y 5, and its production period lasts one second.
  /// </summary>
  static PayloadFactory factoryOf(Assembly assembly, GameObject produce) {
    var factory = assembly.gameObject.AddComponent<PayloadFactory>();
    factory.assembly = assembly;
    factory.availablePayloads = buffer(assembly);
    factory.production = assembly.gameObject.AddComponent<Period>();
    factory.production.duration = 1;
    factory.produce = produce;
    factory.transform.position = new Vector3(0, 5, 0);
    return factory;
  }

  [Fact]
  public void aFactoryTakesWhatItsAssemblyNeedsAndProducesOneItemBelowItself() {
    var steel = prototype<Payload>("Steel");
    var assembly = make<RawAssembly>();
    assembly.requiredQuantity = 2;
    var factory = factoryOf(assembly, steel.gameObject);
    var produced = new List<GameObject>();
    factory.postProduction = delegate(GameObject item) { produced.Add(item); };
    factory.availablePayloads.payloads.AddRange(new[] { Payload.Type.Iron, Payload.Type.Hydrocarbon, Payload.Type.Iron });
    // Two of the three payloads go to the assembly because it needs two, so one payload is left
    // behind and production starts.
    Scene.Run(2);
    Assert.Equal(1, factory.availablePayloads.size());
    Assert.True(factory.production.isRunning());
    Scene.RunSeconds(1.1f);
    Assert.Single(produced);
    Assert.Equal("Steel(Clone)", produced[0].name);
    // The item appears one unit below the factory, at y 4 rather than 5.
    Assert.Equal(new Vector3(0, 4, 0), produced[0].transform.position);
    Assert.False(factory.production.isRunning());
    // The factory makes no second item, since its buffer only holds one payload and the assembly
    // needs two.
    Scene.RunSeconds(2);
    Assert.Single(produced);
  }

  [Fact]
  public void aMineOnADepositProducesTheDepositsPayload() {
    var builder = Scenes.builder(Scenes.terrain("SerapisTerrain"));
    builder.set(4, 4).coal();
    builder.mine();
    Scene.RunSeconds(3.2f);
    var produced = all<Payload>().Single();
    Assert.Equal(Payload.Type.Hydrocarbon, produced.type);
    Assert.Equal(new Vector3(4, 11, 4), produced.transform.position);
  }

  [Fact]
  public void theLegalLimitStopsProduction() {
    var item = prototype<Payload>("Part");
    item.tag = "Part";
    var assembly = make<RawAssembly>();
    assembly.requiredQuantity = 0;
    // The assembly needs nothing, so production only stops at the limit. The prototype carries the
    // Part tag as well, so a count of 3 covers it and the two copies allowed by a limit of 2.
    factoryOf(assembly, item.gameObject).legalLimit = 2;
    Scene.RunSeconds(10);
    Assert.Equal(3, GameObject.FindGameObjectsWithTag("Part").Length);
  }

  [Fact]
  public void assemblyAndBufferRules() {
    var raw = make<RawAssembly>();
    raw.requiredQuantity = 5;
    var held = buffer(raw);
    Scene.Run(1);
    held.payloads.AddRange(new[] { Payload.Type.Iron, Payload.Type.Iron, Payload.Type.Steel });
    // Takes all three payloads of any type towards five, which empties the buffer but does not
    // complete the assembly.
    raw.pickFrom(held);
    Assert.True(held.isEmpty());
    Assert.False(raw.isComplete());
    held.payloads.AddRange(new[] { Payload.Type.Iron, Payload.Type.Iron, Payload.Type.Steel });
    // Takes only the two more payloads needed to reach five, in order, so the trailing steel is
    // left.
    raw.pickFrom(held);
    Assert.True(raw.isComplete());
    Assert.Equal(new[] { Payload.Type.Steel }, held.payloads);

    var rigid = make<RigidAssembly>();
    rigid.palette = new List<Payload.Type> { Payload.Type.Iron, Payload.Type.Iron, Payload.Type.Hydrocarbon };
    Scene.Run(1);
    held.payloads = new List<Payload.Type> { Payload.Type.Iron, Payload.Type.Hydrocarbon, Payload.Type.Steel };
    // Takes only the Iron and the Hydrocarbon that the palette lists and leaves the Steel. One
    // palette Iron is still unfilled.
    rigid.pickFrom(held);
    Assert.False(rigid.isComplete());
    Assert.Equal(new[] { Payload.Type.Steel }, held.payloads);
    held.add(Payload.Type.Iron);
    rigid.pickFrom(held);
    Assert.True(rigid.isComplete());
    // Resets the assembly so that it counts as incomplete again.
    rigid.reInit();
    Assert.False(rigid.isComplete());

    var receiver = buffer(make<PayloadFilter>(), Payload.Type.Steel, Payload.Type.Iron);
    held.payloads = new List<Payload.Type> { Payload.Type.Silicates, Payload.Type.Iron, Payload.Type.Silicates };
    // Moves only the types the receiver accepts, so the Iron goes across and both Silicates stay.
    held.pourInto(receiver);
    Assert.Equal(new[] { Payload.Type.Silicates, Payload.Type.Silicates }, held.payloads);
    Assert.Equal(new[] { Payload.Type.Iron }, receiver.payloads);
    Assert.False(receiver.accepts((Payload)null));

    var period = make<Period>();
    period.duration = 125;
    period.start();
    // 125 seconds show as minutes and padded seconds, 2:05, and after 120 seconds have run 0:05 is
    // left.
    Assert.Equal("2:05", period.remainingTime());
    Scene.RunSeconds(120);
    Assert.Equal("0:05", period.remainingTime());
  }

  static Rigidbody crate(Vector3 at) {
    var crate = make<Rigidbody>("Crate");
    crate.transform.position = at;
    body(crate);
    return crate;
  }

  [Fact]
  public void splittersAlternateJumpersPushUpAndDestroyPayloadRemovesPayloadsAndTowers() {
    // Crates dropped one frame apart into the same trigger are pushed left, then right, then left
    // again.
    var splitter = make<Splitter>();
    body(splitter, true).size = new Vector3(10, 10, 10);
    var first = crate(Vector3.zero);
    Scene.Run(1);
    var second = crate(Vector3.zero);
    Scene.Run(1);
    var third = crate(Vector3.zero);
    Scene.Run(3);
    Assert.True(first.velocity.x < 0);
    Assert.True(second.velocity.x > 0);
    Assert.True(third.velocity.x < 0);

    var jumper = make<Jumper>();
    jumper.transform.position = new Vector3(50, 0, 0);
    body(jumper, true).size = new Vector3(10, 10, 10);
    var jumping = crate(new Vector3(50, 0, 0));
    Scene.Run(3);
    // The expected upward speed is 120 * 0.02 * 2 = 4.8, compared to three decimal places.
    Assert.Equal(120 * 0.02f * 2, jumping.velocity.y, 3);

    var edge = make<DestroyPayload>();
    edge.transform.position = new Vector3(-50, 0, 0);
    body(edge, true).size = new Vector3(10, 10, 10);
    var lost = payload(Payload.Type.Iron, new Vector3(-50, 0, 0));
    var tower = make<Tower>();
    tower.reloadPeriod = tower.gameObject.AddComponent<Period>();
    tower.target = tower.gameObject.AddComponent<Target>();
    tower.chargeIndicator = tower.gameObject.AddComponent<Light>();
    var barrel = new GameObject("Barrel");
    barrel.transform.parent = tower.transform;
    // The tower reaches the destroying zone only through its Barrel child, which is still enough
    // to remove the whole tower, while a plain crate in the same zone survives.
    barrel.transform.position = new Vector3(-50, 0, 0);
    barrel.AddComponent<BoxCollider>();
    var bystander = crate(new Vector3(-50, 0, 0));
    Scene.Run(2);
    Assert.True(lost == null);
    Assert.True(tower == null);
    Assert.True(bystander);
  }

  static Buyer buyer(Component on, params Payload.Type[] onSale) {
    var buyer = on.gameObject.AddComponent<Buyer>();
    buyer.onSale = buffer(on);
    buyer.onSale.payloads.AddRange(onSale);
    return buyer;
  }

  static Wallet player() {
    var wallet = make<Wallet>("Player");
    wallet.tag = "Player";
    wallet.gameObject.AddComponent<SalesStats>();
    return wallet;
  }

  [Fact]
  public void aShuttleSellsFliesAndComesBackOrWaitsWhenNothingWasSold() {
    var wallet = player();
    var shuttle = make<Shuttle>();
    shuttle.loading = shuttle.gameObject.AddComponent<Period>();
    shuttle.shipping = shuttle.gameObject.AddComponent<Period>();
    shuttle.loading.duration = 2;
    shuttle.shipping.duration = 1;
    shuttle.trail = shuttle.gameObject.AddComponent<TrailRenderer>();
    // The second and third sale terms are 200 and 100, so these are Steel and MegascaleCrystals,
    // which leaves the two Irons at 20 each.
    shuttle.buyer = buyer(shuttle, Payload.Type.Iron, Payload.Type.Steel, Payload.Type.Iron, Payload.Type.MegascaleCrystals);
    Scene.RunSeconds(2.1f);
    // The expected balance adds one price per sold payload to 1000, and the stats record two
    // Irons.
    Assert.Equal(1000 + 20 + 200 + 20 + 100, wallet.balance);
    Assert.Equal(2, wallet.GetComponent<SalesStats>().quantityOf(Payload.Type.Iron));
    Assert.True(shuttle.buyer.onSale.isEmpty());
    Assert.True(shuttle.shipping.isRunning());
    Assert.True(shuttle.trail.enabled);
    Scene.RunSeconds(0.5f);
    Assert.True(shuttle.transform.position.y > 5);
    // With a shipping period of 1 second, the shuttle is back at the origin 1.1 seconds after
    // selling, with its trail off and loading running again.
    Scene.RunSeconds(0.6f);
    Assert.Equal(Vector3.zero, shuttle.transform.position);
    Assert.False(shuttle.trail.enabled);
    Assert.True(shuttle.loading.isRunning());
    Scene.RunSeconds(2.1f);
    // With nothing left to sell, loading keeps running, shipping never starts and the balance
    // stays at 1340.
    Assert.True(shuttle.loading.isRunning());
    Assert.False(shuttle.shipping.isRunning());
    Assert.Equal(1340, wallet.balance);
  }

  [Fact]
  public void aRocketTurnsItsCapSellsLiftsOffAndGoes() {
    var wallet = player();
    var rocket = make<ExpendableRocket>();
    rocket.loading = rocket.gameObject.AddComponent<Period>();
    rocket.shipping = rocket.gameObject.AddComponent<Period>();
    rocket.loading.duration = 4;
    rocket.shipping.duration = 1;
    rocket.buyer = buyer(rocket, Payload.Type.Superconductors);
    rocket.cap = new GameObject("Cap").transform;
    rocket.cap.parent = rocket.transform;
    Scene.Run(1);
    Scene.RunSeconds(2);
    // Halfway through the 4-second loading, the cap has turned to 90 degrees.
    Assert.Equal(90, rocket.cap.localEulerAngles.y, 1);
    Scene.RunSeconds(2.1f);
    Assert.Equal(1500, wallet.balance);
    Scene.RunSeconds(0.5f);
    Assert.True(rocket.transform.position.y > 1);
    Scene.RunSeconds(0.6f);
    // Once its shipping period ends after lift-off, the rocket object is destroyed.
    Assert.True(rocket == null);
  }

  [Fact]
  public void theWalletLabelShowsTheBalanceInItsColour() {
    var wallet = player();
    wallet.skin = new GUISkin();
    // The keys test each edge of the bands: 2501 is green, 2500 down to 1501 are yellow, and 1500
    // is red.
    var colours = new Dictionary<int, Color> { { 2501, Color.green }, { 2500, Color.yellow }, { 1501, Color.yellow }, { 1500, Color.red } };
    foreach (var band in colours) {
      wallet.balance = band.Key;
      Scene.Run(1);
      var expected = band.Value;
      // The label colour is the band colour with alpha 0.75.
      expected.a = 0.75f;
      Assert.Equal(expected, wallet.skin.label.normal.textColor);
      Assert.Contains("label: $" + band.Key, GUI.shown);
    }
  }
}
