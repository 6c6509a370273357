/// <summary>
/// One static switch, true by default, readable and writable anywhere.
/// </summary>
internal static class FeatureFlags {
    internal static bool Enabled = true;
}
