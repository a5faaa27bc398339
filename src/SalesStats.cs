/*
 * Counts sales per payload type; a type never added reads as zero, because TryGetValue yields the
 * default when the key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class SalesStats : MonoBehaviour {
    Dictionary<Payload.Type, int> stats = new Dictionary<Payload.Type, int> ();

    public int quantityOf (Payload.Type payload) {
        int result = 0;
        stats.TryGetValue (payload, out result);
        return result;
    }

    public void add (Payload.Type payload) {
        int quantity = 0;
        stats.TryGetValue (payload, out quantity);
        quantity++;
        stats[payload] = quantity;
    }
}
