/*
 * Immutable pair of an interval in minutes and a repetition count.
 */
using UnityEngine;

class Repetition
{
    public readonly float timeIntervalInMinutes;
    public readonly int repetitions;

    public Repetition(float timeIntervalInMinutes, int repetitions)
    {
        this.timeIntervalInMinutes = timeIntervalInMinutes;
        this.repetitions = repetitions;
    }
}
