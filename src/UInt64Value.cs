/// <summary>
/// Stores an unsigned 64-bit value and converts other numeric values and wrappers into it.
/// </summary>
internal sealed class UInt64Value : baw {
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

    public override void __nc78ede453a33146a9fd7eafe(object source)
    {
        if (source is short)
        {
            // Casts are unchecked by default, so a negative source wraps. For example, -1 becomes
            // 18446744073709551615.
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
            // The cast cuts off the fraction, so 3.9f becomes 3.
            SetValue((ulong)(float)source);
        }
        else if (source is double)
        {
            SetValue((ulong)(double)source);
        }
        else
        {
            // Any other type goes through Convert, which throws if the type cannot be converted or
            // the value is out of range.
            SetValue(System.Convert.ToUInt64(source));
        }
    }

    public override baw Clone()
    {
        var copy = new UInt64Value();
        copy.SetValue(value);
        // Copies the wns/wnt state as well as the number, so the clone matches this instance.
        copy.wnt(wns());
        return copy;
    }

    public override agh GetKind()
    {
        return agh.Player;
    }

    public override baw __n8cb76f6f4ceea183d523a52e(baw other)
    {
        // The other value's wns state is taken before the conversion, so it is already set if the
        // kind is unknown and the switch throws.
        wnt(other.wns());
        switch (other.GetKind())
        {
            case agh.Boolean:
                // A Boolean becomes 1 or 0.
                SetValue(System.Convert.ToByte((other as ko).ggz()));
                break;
            case agh.Float:
                SetValue((ulong)(other as kn).ggw());
                break;
            case agh.Int32:
                SetValue((ulong)(other as vu).jtp());
                break;
            case agh.Map:
                SetValue((ulong)(other as aqh).rcw());
                break;
            case agh.Int64:
                SetValue((ulong)(other as xo).kjf());
                break;
            case agh.Phase:
                SetValue((other as ayi).vwp());
                break;
            case agh.String:
                SetValue((other as ux).jpm());
                break;
            case agh.Tile:
                SetValue((ulong)(other as alp).peo());
                break;
            case agh.Player:
                SetValue((other as UInt64Value).GetValue());
                break;
            case agh.Box:
                // Convert throws if the value is negative or too large, whereas the plain casts in
                // other branches wrap silently.
                SetValue(System.Convert.ToUInt64((other as aml).pok()));
                break;
            case agh.DoubleFloat:
                SetValue(System.Convert.ToUInt64((other as tx).jbz()));
                break;
            case agh.Short:
                SetValue((ulong)(long)(other as baq).wki());
                break;
            case agh.UShort:
                SetValue((ulong)(other as bgz).yvj());
                break;
            case agh.Byte:
                SetValue((ulong)(other as ta).ivn());
                break;
            case agh.Char:
                SetValue((ulong)(other as hf).fci());
                break;
            default:
                // Kinds without a conversion throw, which leaves the current value as it was.
                throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
}
