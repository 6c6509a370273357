using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MessageTests
{
    [Fact]
    public void OneAndTwoByteMessagesKeepOnlyTheLowByte()
    {
        Assert.Equal(200, new SingleByteMessage(new SingleByteMessage(200).Serialize()).GetValue());
        Assert.Equal(44, new SingleByteMessage(new SingleByteMessage(300).Serialize()).GetValue());

        var pair = new TwoByteData(new TwoByteData(7, -1).Serialize());
        Assert.Equal(7, pair.FirstByte);
        Assert.Equal(255, pair.SecondByte);
    }

    [Fact]
    public void SlotAndPairMessagesRoundTripAndRefuseValuesPastAByte()
    {
        var slot = new SlotStateData(new SlotStateData(12, 3000000000u).Serialize());
        Assert.Equal(12, slot.GetSlotIndex());
        Assert.Equal(3000000000u, slot.GetStateValue());
        Assert.Equal(5, new SlotStateData(1, 1).Serialize().Length);

        byte[] pairBytes = new IntPairData(9, 250).Serialize();
        Assert.Equal(new byte[] { 9, 250 }, pairBytes);
        var pair = new IntPairData(pairBytes);
        Assert.Equal(250, pair.GetPrimaryValue());
        Assert.Equal(9, pair.GetSecondaryValue());

        Assert.Throws<OverflowException>(() => new SlotStateData(256, 0).Serialize());
        Assert.Throws<OverflowException>(() => new IntPairData(0, 300).Serialize());
    }

    [Fact]
    public void ShortBuffersThrowEndOfStream()
    {
        Assert.Throws<EndOfStreamException>(() => new SingleByteMessage(new byte[0]));
        Assert.Throws<EndOfStreamException>(() => new TwoByteData(new byte[1]));
        Assert.Throws<EndOfStreamException>(() => new SlotStateData(new byte[4]));
        Assert.Throws<EndOfStreamException>(() => new IntPairData(new byte[1]));
        Assert.Throws<EndOfStreamException>(() => new ColorPaletteData(new byte[] { 1, 0, 0, 0, 1, 2, 3 }));
    }

    [Fact]
    public void SlotIdentifierRoundTripsAsTextAndAsBinary()
    {
        var id = new UniqueSlotIdentifier(3, 17);
        Assert.Equal("3_17", id.ToString());
        Assert.Equal(id, new UniqueSlotIdentifier("3_17"));

        var writer = new SimpleMessageWriter();
        id.Serialise(writer);
        var read = new UniqueSlotIdentifier();
        read.DeSerialise(new SimpleMessageReader(writer.ToArray()));
        Assert.True(read.Equals(id));
        Assert.False(read.Equals(new UniqueSlotIdentifier(4, 17)));

        Assert.Equal(-852516353, new UniqueSlotIdentifier(0, 3000000000u).GetHashCode());
        Assert.Equal(int.MinValue, new UniqueSlotIdentifier(0, uint.MaxValue).GetHashCode());
        Assert.Throws<IndexOutOfRangeException>(() => new UniqueSlotIdentifier("3"));
        Assert.Throws<FormatException>(() => new UniqueSlotIdentifier("3_x"));
    }

    [Fact]
    public void UInt64ValueConvertsNumbersAndOtherValues()
    {
        var value = new UInt64Value();
        value.SetFromObject(-1);
        Assert.Equal(ulong.MaxValue, value.GetValue());
        value.SetFromObject(3.9f);
        Assert.Equal(3ul, value.GetValue());
        value.SetFromObject("42");
        Assert.Equal(42ul, value.GetValue());
        Assert.Throws<FormatException>(() => value.SetFromObject("x"));

        value.wnt(true);
        var clone = (UInt64Value)value.Clone();
        Assert.Equal(42ul, clone.GetValueObject());
        Assert.True(clone.wns());

        var other = new UInt64Value();
        other.SetFromValue(clone);
        Assert.Equal(42ul, other.GetValue());
        Assert.True(other.wns());
    }

    [Fact]
    public void ColorPaletteRoundTripsItsBytesWithOpaqueColours()
    {
        byte[] bytes = { 2, 0, 0, 0, 255, 0, 0, 1, 2, 3, 10, 20, 30, 1, 0, 255, 0, 4, 5, 6, 7, 8, 9, 0 };
        var palette = new ColorPaletteData(bytes);

        Assert.Equal(2, palette.Count());
        Assert.Equal(new Color32(255, 0, 0, 255), palette[0].diffuse);
        Assert.True(palette[0].isPremium);
        Assert.False(palette[1].isPremium);
        Assert.Equal(bytes, palette.GetBytes());
        Assert.Equal(bytes, new ColorPaletteData(palette).GetBytes());
    }

    [Fact]
    public void GrowableStreamGrowsPastItsCapacityAndReadsBack()
    {
        var stream = new GrowableMemoryStream(200);
        byte[] data = new byte[300];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = (byte)i;
        }
        stream.Write(data, 0, data.Length);
        Assert.Equal(400, stream.GetCapacity());

        stream.SetPosition(0);
        byte[] back = new byte[300];
        Assert.Equal(300, stream.Read(back, 0, 300));
        Assert.Equal(data, back);
        Assert.Equal(-1, stream.ReadByte());
        Assert.Equal(data, stream.ToArray());

        var wrapped = new GrowableMemoryStream(new byte[] { 1, 0, 0, 0 });
        Assert.Equal(1, wrapped.ReadInt32());
        Assert.Throws<Exception>(() => wrapped.ReadInt32());
        Assert.Throws<Exception>(() => wrapped.Write(data, 0, 10));
        Assert.Throws<UnauthorizedAccessException>(() => wrapped.GetBuffer());
    }

    [Fact]
    public void NameSanitizerAcceptsANameAndRefusesBlockedOnes()
    {
        string name = "Pilot 28960117One";
        Assert.True(NameSanitizer.TryNormalizeName(ref name));
        Assert.Equal("Pilot One", name);

        string blocked = "Bad28855894Name";
        Assert.False(NameSanitizer.TryNormalizeName(ref blocked));
        string suffix = "Name28900188";
        Assert.False(NameSanitizer.TryNormalizeName(ref suffix));
    }
}
