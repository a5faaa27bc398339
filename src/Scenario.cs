/*
 * Plays this object's Spawn components in sequence. Each one's delay sets the period duration.
 * When the period ends, that Spawn fires, and the next one, if any, restarts the period with its
 * own delay. description shows the countdown while waiting, or dashes once the sequence has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scenario : MonoBehaviour {
    public Enemy enemy;
    public Period spawnPeriod;
    public Texture2D spawnIcon;
    public GUISkin skin;

    IEnumerator<Spawn> runningSpawn;

    void Start () {
        runningSpawn = new List<Spawn> (GetComponents<Spawn> ()).GetEnumerator ();
        if (runningSpawn.MoveNext ()) {
            spawnPeriod.duration = runningSpawn.Current.delay;
        }
        spawnPeriod.atTheEnd (delegate {
            // Current is still the Spawn whose delay just elapsed, because MoveNext only advances
            // after it fires.
            runningSpawn.Current.spawn (enemy);
            if (runningSpawn.MoveNext ()) {
                spawnPeriod.duration = runningSpawn.Current.delay;
                spawnPeriod.start ();
            }
        });

        // With no Spawn components the period never starts, so there is nothing to end.
        if (runningSpawn.Current != null)
            spawnPeriod.start ();
    }

    public GUIContent description () {
        if (spawnPeriod.isRunning ()) {
            return new GUIContent (spawnPeriod.remainingTime (), spawnIcon);
        }
        return new GUIContent ("---", spawnIcon);
    }
}
