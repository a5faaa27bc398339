/*
 * Holds the balance and trust credit, calls a single listener after every credit or debit, and
 * draws the balance as a translucent label colored by amount.
 */
using UnityEngine;

public class Wallet : MonoBehaviour {
	public delegate void BalanceChangeAction();

	private BalanceChangeAction action = delegate() {};
	public int balance = 1000;
	public int trust = 1000;
	
	public GUISkin skin;

	public void credit( int amount ) {
		balance += amount;
		action();
	}
	
	public void debit( int amount ) {
		balance -= amount;
		action();
	}
	
	/// <summary>
	/// Replaces any earlier listener instead of adding to it.
	/// </summary>
	public void onBalanceChange( BalanceChangeAction action ) {
		this.action = action;
	}

	public bool couldPay( int price ) {
		return balance >= price;
	}
	
	public bool couldPayOnTrust( int price ) {
		return balance + trust >= price;
	}

  void OnGUI() {
    GUI.skin = skin;
    
    Color color = Color.green;
    // Green above 2500, yellow from 1501 to 2500 and red at 1500 or less, so a balance of 2000
    // shows yellow.
    if( balance <= 2500 ) {
      color = Color.yellow;
    }
    if( balance <= 1500 ) {
      color = Color.red;
    }
    color.a = 0.75f;
    GUI.skin.label.normal.textColor = color;
    
    GUILayout.Label( "$"+ balance );
  }
}
