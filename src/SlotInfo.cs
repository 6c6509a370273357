/*
 * Plain data for one slot, with no behaviour beyond its constructor.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using ChatServiceLayer.Photon;

internal sealed class SlotInfo {
    public int Id;
    public string Name;
    public int Value;
    public MatchMachine Kind;
    public bool IsEnabled;
    public bool IsSelected;

    /// <summary>
    /// The constructor takes isEnabled before kind, unlike the field order, so positional arguments
    /// must follow this signature.
    /// </summary>
    public SlotInfo(int id, string name, int value, bool isEnabled, MatchMachine kind, bool isSelected) {
        Id = id;
        Name = name;
        Value = value;
        IsEnabled = isEnabled;
        Kind = kind;
        IsSelected = isSelected;
    }
}
