/*
 * Mission condition met once sales of one payload type reach goal; text shows progress such as
 * 12/20.
 */
using UnityEngine;

public class SoldPayloadsCondition : MissionCondition {
    public SalesStats sales;
    public Payload.Type payload;

    public int goal = 20;

    public override bool satisfied () {
        int soldPayloads = sales.quantityOf (payload);
        return soldPayloads >= goal;
    }

    public override string text () {
        return sales.quantityOf (payload) + "/" + goal;
    }

    public override string description () {
        return "Sell at least " + goal + " " + payload.ToString ();
    }
}
