/*
 * Timed phase stepped in FixedUpdate. start sets an end time duration seconds ahead and plays the
 * optional animation, particles and audio. While running, runningAction is called each physics
 * step; once the time passes the end, the period aborts and then calls endAction. Each
 * registration replaces the previous callback of that kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class Period : MonoBehaviour {
    public delegate void PeriodAction ();

    public int duration = 3;
    public List<ParticleSystem> periodParticles = new List<ParticleSystem> ();
    public Animation periodAnimation;
    public AudioSource periodAudio;

    PeriodAction endAction = delegate { return; };
    PeriodAction runningAction = delegate { return; };
    float end;
    bool running;

    void FixedUpdate () {
        if (running) {
            runningAction ();
            if (Time.time > end) {
                // Aborting before endAction lets the end callback call start for a chained period
                // without that new run being stopped.
                abort ();
                endAction ();
            }
        }
    }

    public void atTheEnd (PeriodAction action) {
        endAction = action;
    }

    public void whileRunning (PeriodAction action) {
        runningAction = action;
    }

    public bool isRunning () {
        return running;
    }

    public void start () {
        // Stopping first restarts timing and effects when start is called on a running period; run
        // instead leaves a running period alone.
        abort ();
        end = Time.time + duration;
        running = true;
        if (periodAnimation != null)
            periodAnimation.Play ();
        periodParticles.ForEach (p => p.Play ());
        if (periodAudio)
            periodAudio.Play ();
    }

    public void run () {
        if (running)
            return;
        start ();
    }

    public void abort () {
        running = false;
        if (periodAnimation != null)
            periodAnimation.Stop ();
        periodParticles.ForEach (p => p.Stop ());
        if (periodAudio)
            periodAudio.Stop ();
    }

    public int countDown () {
        return Mathf.RoundToInt (end - Time.time);
    }

    public string remainingTime () {
        var countDown = this.countDown ();
        // For 125 seconds left, 125 % 60 is 5, padded to 05, and 125 / 60 is 2, giving 2:05.
        var seconds = countDown % 60;
        var timerSeconds = seconds.ToString ();
        if(seconds < 10)
            timerSeconds = "0" + seconds;

        var timer = (countDown / 60) + ":" + timerSeconds;
        return timer;
    }
}
