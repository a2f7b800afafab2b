/*
 * On Start, pre-runs every listed emitter by one simulated second per pass, so effects begin
 * already populated.
 */
using System;
using UnityEngine;

[Serializable]
public class SimulateParticles : MonoBehaviour
{
    public float warmupTime;
    public ParticleEmitter[] emitters;
    private int i;
    private int x;

    public SimulateParticles()
    {
        this.warmupTime = 10f;
    }

    public void Start()
    {
        this.i = 0;
        // The int counter is compared as a float, so the number of passes is warmupTime rounded
        // up: 10 gives ten passes, 2.5 gives three.
        while (((float) this.i) < this.warmupTime)
        {
            this.x = 0;
            while (this.x < this.emitters.Length)
            {
                this.emitters[this.x].Simulate(1f);
                this.x++;
            }
            this.i++;
        }
    }
}
