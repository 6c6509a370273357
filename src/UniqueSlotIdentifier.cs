/*
 * Identifies a slot by a group and a hash number, compared by value. It round-trips as
 * "group_hash" text through ToString and the string constructor, and as two uints, group first,
 * through Serialise and DeSerialise.
 */
using System;
using System.Security.Permissions;

public class UniqueSlotIdentifier : IEquatable<UniqueSlotIdentifier>, UniqueSlotSerialiser
{
    public UniqueSlotIdentifier()
    {
        SlotGroup = 0;
        SlotHash = 0;
    }

    public UniqueSlotIdentifier(UniqueSlotIdentifier other)
    {
        SlotGroup = other.SlotGroup;
        SlotHash = other.SlotHash;
    }

    public UniqueSlotIdentifier(uint group, uint slot)
    {
        SlotGroup = group;
        SlotHash = slot;
    }

    /// <summary>
    /// Parses the ToString form, so "3_7" gives group 3 and hash 7. Text after a second underscore
    /// is ignored, a missing underscore throws IndexOutOfRangeException, and non-numeric parts make
    /// uint.Parse throw.
    /// </summary>
    public UniqueSlotIdentifier(string raw) {

        string[] parts = raw.Split('_');
        SlotGroup = uint.Parse(parts[0]);
        SlotHash = uint.Parse(parts[1]);
    }

    private uint SlotGroup;
    private uint SlotHash;

    #region Implementation of IEquatable<UniqueSlotIdentifier>

    public bool Equals(UniqueSlotIdentifier other)
    {
        return (other != null && other.SlotGroup == SlotGroup && other.SlotHash == SlotHash);
    }

    public override bool Equals(object o)
    {
        UniqueSlotIdentifier thing = o as UniqueSlotIdentifier;
        if (thing == null) return false;
        return SlotGroup == thing.SlotGroup && SlotHash == thing.SlotHash;
    }

    /// <summary>
    /// Uses only SlotHash. Hashes below int.MaxValue stay as they are, and larger ones become
    /// int.MaxValue minus the hash, so 4294967295 gives -2147483648 and Convert.ToInt32 never
    /// overflows.
    /// </summary>
    public override int GetHashCode()
    {
        if (SlotHash >= int.MaxValue)
        {
            return Convert.ToInt32(int.MaxValue - (long)SlotHash);
        }
        return Convert.ToInt32(SlotHash);
    }

    #endregion

    #region Overrides of Object

    public override string ToString()
    {
        return  SlotGroup + "_" + SlotHash;
    }

    #endregion

    #region Implementation of UniqueSlotSerialiser

    public void Serialise(SimpleMessageWriter output) {
        output.WriteUInt (SlotGroup);
        output.WriteUInt (SlotHash);
    }

    public void Serialise(PlayerIOMessageStream output) {
        output.WriteUInt (SlotGroup);
        output.WriteUInt (SlotHash);
    }

    /// <summary>
    /// Reads group then hash, the order both Serialise overloads write.
    /// </summary>
    public void DeSerialise(SimpleMessageReader serialised) {
        SlotGroup = serialised.ReadUInt();
        SlotHash = serialised.ReadUInt();
    }

    #endregion
}
