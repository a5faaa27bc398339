/*
 * Assembly that needs one buffered payload for each entry in palette, so a type listed twice needs
 * two.
 */
using UnityEngine;
using System.Collections.Generic;

public class RigidAssembly : Assembly {
    public List<Payload.Type> palette = new List<Payload.Type> ();
    List<Payload.Type> stillRequired;

    void Start () {
        stillRequired = new List<Payload.Type> (palette);
    }

    public override void pickFrom (PayloadBuffer availablePayloads) {
        if (isComplete ())
            return;
        // Iterates over a copy because stillRequired shrinks inside the loop; a type listed twice
        // is checked twice in one pass, and the second payload is taken only if the buffer still
        // contains one.
        var required = new List<Payload.Type> (stillRequired);
        required.ForEach (requiredType => {
            if (availablePayloads.contains (requiredType)) {
                availablePayloads.remove (requiredType);
                stillRequired.Remove (requiredType);
            }
        });
    }

    public override bool isComplete () {
        bool hasQuantity = stillRequired.Count == 0;
        return hasQuantity;
    }

    public override void reInit () {
        stillRequired = new List<Payload.Type> (palette);
    }
}
