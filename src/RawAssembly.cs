/*
 * Assembly satisfied by a plain count of payloads, whatever their type, which reInit restores to
 * requiredQuantity.
 */
using UnityEngine;

public class RawAssembly : Assembly {
    public int requiredQuantity = 1;

    int stillRequired;

    void Start () {
        stillRequired = requiredQuantity;
    }

    public override void pickFrom(PayloadBuffer availablePayloads) {
        if (isComplete ())
            return;
        // Takes everything buffered when that does not exceed the remainder: needing 3 with 2
        // buffered removes 2 and leaves 1, while needing 3 with 5 buffered removes just 3.
        if (stillRequired >= availablePayloads.size ()) {
            stillRequired -= availablePayloads.size ();
            availablePayloads.remove (availablePayloads.size ());
        } else {
            availablePayloads.remove (stillRequired);
            stillRequired = 0;
        }
    }

    public override bool isComplete () {
        bool hasQuantity = stillRequired == 0;
        return hasQuantity;
    }

    public override void reInit () {
        stillRequired = requiredQuantity;
    }
}
