/*
 * Mission condition met once the wallet balance reaches goal; with a balance of 40 and a goal of
 * 100, text gives "$40/$100".
 */
using UnityEngine;

public class FundsCondition : MissionCondition {
	
	public Wallet wallet;
	public int goal;
	
	public override bool satisfied () {
		return wallet.balance >= goal;
	}
	
	public override string text () {
		return "$" + wallet.balance + "/$" + goal;
	}
	
	public override string description () {
		return "Reach $" + goal;
	}
}
