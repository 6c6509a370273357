/*
 * Three unsigned counters with no behaviour; a new instance starts with all three at zero.
 */
using Svelto.Command;
using Svelto.Factories;
using UnityEngine;

internal sealed class TimeRange {
    public uint Index;
    public uint Count;
    public uint Limit;

    public TimeRange() {}
}
