/*
 * Sells the whole content of a payload buffer at once. Each payload credits the player's wallet
 * with its price and is recorded in the sales stats, and then the buffer is emptied. Missing links
 * are looked up on the object tagged Player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Buyer : MonoBehaviour {
  public Wallet playerMoney;
  public PayloadBuffer onSale;
  public SalesStats salesStats;

  public Dictionary<Payload.Type, int> prices = new Dictionary<Payload.Type, int>();

  void Start() {
    if (!playerMoney) {
      playerMoney = GameObject.FindWithTag("Player").GetComponent<Wallet>();
    }
    if (!salesStats) {
      salesStats = GameObject.FindWithTag("Player").GetComponent<SalesStats>();
    }

    prices[Payload.Type.Hydrocarbon] = 10;
    prices[Payload.Type.Iron] = 20;
    prices[Payload.Type.Silicates] = 50;
    prices[Payload.Type.RareEarths] = 100;
    prices[Payload.Type.PureSilicon] = 100;
    prices[Payload.Type.Steel] = 200;
    prices[Payload.Type.Superconductors] = 500;
  }

  public bool buyEverything() {
    // Returns false and changes nothing when the buffer is empty.
    if (onSale.isEmpty()) {
      return false;
    }

    onSale.each(delegate(Payload.Type payload) {
      pay(payload);
      salesStats.add(payload);
    });
    onSale.clear();

    return true;
  }

  void pay(Payload.Type payload) {
    // Types without a listed price sell for 100.
    int price = 100;
    if (prices.ContainsKey(payload)) price = prices[payload];
    playerMoney.credit(price);
  }
}
