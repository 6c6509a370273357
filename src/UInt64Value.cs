/// <summary>
/// Typed value holding a ulong. SetFromObject converts from boxed numbers and SetFromValue from
/// other TypedValue kinds, and Clone copies both the value and whatever wns returns, through wnt.
/// Most sources go through unchecked casts, so negative integers wrap, while the Convert paths
/// round and throw on out-of-range values.
/// </summary>
internal sealed class UInt64Value : TypedValue {
    private ulong value;

    public ulong GetValue()
    {
        return value;
    }

    public void SetValue(ulong newValue)
    {
        value = newValue;
    }

    public override object GetValueObject()
    {
        return GetValue();
    }

    public override void SetFromObject(object source)
    {
        // Integer sources are cast unchecked, so a short of -1 becomes 18446744073709551615
        // instead of throwing.
        if (source is short)
        {
            SetValue((ulong)(short)source);
        }
        else if (source is int)
        {
            SetValue((ulong)(int)source);
        }
        else if (source is long)
        {
            SetValue((ulong)(long)source);
        }
        else if (source is float)
        {
            // The float and double casts drop the fraction, so 2.9 becomes 2.
            SetValue((ulong)(float)source);
        }
        else if (source is double)
        {
            SetValue((ulong)(double)source);
        }
        else
        {
            // Any other type goes through Convert.ToUInt64, which returns 0 for null, parses
            // strings and throws for negative or non-convertible values.
            SetValue(System.Convert.ToUInt64(source));
        }
    }

    public override TypedValue Clone()
    {
        var copy = new UInt64Value();
        copy.SetValue(value);
        copy.wnt(wns());
        return copy;
    }

    public override TypedValueKind GetKind()
    {
        return TypedValueKind.Player;
    }

    public override TypedValue SetFromValue(TypedValue other)
    {
        // The wns value is copied before the kind switch, so it is taken over even when the kind
        // has no case and the default throws.
        wnt(other.wns());
        switch (other.GetKind())
        {
            case TypedValueKind.Boolean:
                // A boolean becomes 1 or 0.
                SetValue(System.Convert.ToByte((other as BooleanValue).GetValue()));
                break;
            case TypedValueKind.Float:
                SetValue((ulong)(other as FloatValue).GetValue());
                break;
            case TypedValueKind.Int32:
                SetValue((ulong)(other as Int32Value).GetValue());
                break;
            case TypedValueKind.Map:
                SetValue((ulong)(other as aqh).GetValue());
                break;
            case TypedValueKind.Int64:
                SetValue((ulong)(other as Int64Value).GetValue());
                break;
            case TypedValueKind.Phase:
                SetValue((other as ayi).GetValue());
                break;
            case TypedValueKind.String:
                SetValue((other as ux).GetValue());
                break;
            case TypedValueKind.Tile:
                SetValue((ulong)(other as alp).GetValue());
                break;
            case TypedValueKind.Player:
                SetValue((other as UInt64Value).GetValue());
                break;
            case TypedValueKind.Box:
                SetValue(System.Convert.ToUInt64((other as aml).GetValue()));
                break;
            case TypedValueKind.DoubleFloat:
                // Unlike the double cast in SetFromObject, Convert.ToUInt64 rounds to the nearest
                // value with ties to even, so 2.5 gives 2 and 2.7 gives 3, and a negative value
                // throws.
                SetValue(System.Convert.ToUInt64((other as DoubleValue).GetValue()));
                break;
            case TypedValueKind.Short:
                SetValue((ulong)(other as Int16Value).GetValue());
                break;
            case TypedValueKind.UShort:
                SetValue((other as UInt16Value).GetValue());
                break;
            case TypedValueKind.Byte:
                SetValue((other as ByteValue).GetValue());
                break;
            case TypedValueKind.Char:
                SetValue((other as CharValue).GetValue());
                break;
            // A kind without a case throws ArgumentOutOfRangeException and leaves the held ulong
            // unchanged.
            default:
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
