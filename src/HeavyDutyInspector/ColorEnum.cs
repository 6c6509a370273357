namespace HeavyDutyInspector
{
    /// <summary>
    /// The colours an inspector attribute may name (ColorEx.GetColorByEnum).
    /// </summary>
    public enum ColorEnum
    {
        Red,
        Green,
        Blue,
        Cyan,
        Grey,
        Black,
        Gray,
        Yellow,
        Magenta,
        White
    }
}
