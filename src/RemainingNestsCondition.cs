/*
 * Mission condition met once enough nests are gone: for the first delay seconds it reports false,
 * then it holds while the enemy's nest count is at most goal.
 */
using UnityEngine;
using System.Linq;

public class RemainingNestsCondition : MissionCondition {
    public float delay = 60f;
    public Enemy enemy;
    public int goal;

    float delayEnd;

    void Start () {
        delayEnd = Time.time + delay;
    }

    public override bool satisfied () {
        if (delayEnd > Time.time)
            return false;
        return enemy.nests.Count <= goal;
    }

    public override string text () {
        return enemy.nests.Count.ToString ();
    }

    public override string description () {
        if (goal == 0)
            return "Destroy all nests";

        return "Destroy all nests but " + goal;
    }
}
