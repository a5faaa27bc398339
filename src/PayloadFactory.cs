/*
 * Turns payloads from a buffer into spawned objects. Each frame while the production period is
 * idle, the assembly pulls from the buffer; once it is complete, it is reset and the period is
 * started. When the period ends, a copy of produce is created one unit below the factory along its
 * up axis and passed to postProduction. The animation is enabled while the period runs and
 * disabled at the end.
 */
using UnityEngine;

public class PayloadFactory : MonoBehaviour {
    public delegate void PostProduction(GameObject produce);

    public GameObject produce;
    public Assembly assembly;
    public PayloadBuffer availablePayloads;
    public Period production;
    public MonoBehaviour productionAnimation;

    public PostProduction postProduction = delegate (GameObject produce) { return; };

    // max quantity of payloads produced in the level
    public int legalLimit = 0;
    /// <summary>
    /// Added in Start if none is assigned, but only scheduled when legalLimit is positive.
    /// </summary>
    Delay limitUpdateDelay;
    int overallProducedQuantity;

    void Start () {
        if (limitUpdateDelay == null) {
            limitUpdateDelay = gameObject.AddComponent<SystemDelay> ();
        }
        if (legalLimit > 0) {
            limitUpdateDelay.repeat (1f, delegate {
                // Counts every live object with the produce's tag, whichever factory made it, so
                // the figure can lag by up to a second.
                overallProducedQuantity = GameObject.FindGameObjectsWithTag (produce.tag).Length;
            });
        }

        production.atTheEnd (delegate {
            if (produce != null) {
                GameObject product = Instantiate (produce, transform.position - transform.up, Quaternion.identity) as GameObject;
                postProduction (product);
            }
            if (productionAnimation != null)
                productionAnimation.enabled = false;
        });

        production.whileRunning (delegate {
            if (productionAnimation != null)
                productionAnimation.enabled = true;
        });
    }

    void Update () {
        if (production.isRunning ())
            return;

        assembly.pickFrom (availablePayloads);
        if (assembly.isComplete ()) {
            // Production stops once the count reaches the limit.
            if (legalLimit > 0 && overallProducedQuantity >= legalLimit)
                return;
            assembly.reInit ();
            production.start ();
        }
    }
}
