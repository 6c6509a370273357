/// <summary>
/// Applies the settings of the player's profile; each value is kept where the game reads it.
/// </summary>
internal static class PlayerSettingsApplier
{
    public static readonly int[] Values = new int[7];

    public static void ApplyValue1(int value) { Values[0] = value; }

    public static void ApplyValue2(int value) { Values[1] = value; }

    public static void ApplyValue3(int value) { Values[2] = value; }

    public static void ApplyValue4(int value) { Values[3] = value; }

    public static void ApplyValue5(int value) { Values[4] = value; }

    public static void ApplyValue6(int value) { Values[5] = value; }

    public static void ApplyValue7(int value) { Values[6] = value; }
}
