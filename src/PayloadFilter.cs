/*
 * Decides whether a payload may pass: a null payload is rejected, an empty validPayloads list
 * accepts every type, and otherwise only listed types pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayloadFilter : MonoBehaviour {
    public List<Payload.Type> validPayloads = new List<Payload.Type> ();

    public bool accepts (Payload payload) {
        if (payload == null)
            return false;
        return accepts (payload.type);
    }

    public virtual bool accepts (Payload.Type type) {
        if (validPayloads.Count == 0)
            return true;
        return validPayloads.Contains (type);
    }
}
