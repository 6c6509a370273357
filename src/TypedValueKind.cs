/// <summary>
/// The kinds of typed value.
/// </summary>
internal enum TypedValueKind
{
    Boolean,
    Float,
    Int32,
    Map,
    Int64,
    Phase,
    String,
    Tile,
    Player,
    Box,
    DoubleFloat,
    Short,
    UShort,
    Byte,
    Char
}
