/*
 * A timer that adds deltaTime on each isReady call and returns true once the total reaches the
 * period. It then restarts from zero, dropping any extra time.
 */
using UnityEngine;

public class Regulator
{

    private float timePeriod;
    private float timeStep;

    public Regulator(float timePeriod)
    {
        this.timePeriod = timePeriod;
        this.timeStep = 0f;
    }

    public void reset()
    {
        this.timeStep = 0f;
    }

    public void forceReady()
    {
        // Adding 1 past the period makes the next isReady return true for any non-negative
        // deltaTime.
        this.timeStep = this.timePeriod + 1f;
    }

    public void setTimePeriod(float timePeriod)
    {
        this.timePeriod = timePeriod;
    }

    public bool isReady(float deltaTime)
    {
        this.timeStep += deltaTime;
        if (this.timeStep < this.timePeriod)
        {
            return false;
        }
        else
        {
            // E.g. period 0.2 with 0.15 s frames: the first call gives 0.15, false; the second
            // gives 0.30, true, and the extra 0.1 is lost.
            this.timeStep = 0f;
            return true;
        }
    }
}
