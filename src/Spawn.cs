/*
 * One wave of a scenario: spawn asks the enemy for nests, then breeders, then raiders, using the
 * counts set here, and Scenario waits delay seconds before this wave.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
    public int breeders;
    public int delay = 120;
    public int raiders = 2;
    public int nests = 1;

    public void spawn (Enemy enemy) {
        nests.Times (_ => enemy.spawnNest ());
        breeders.Times (_ => enemy.spawnBreeder ());
        raiders.Times (_ => enemy.spawnRaider ());
    }
}
