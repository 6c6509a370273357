/// <summary>
/// String helpers shared by the game's checks, and the scrambling of values kept on this machine.
/// </summary>
internal static class StringUtil
{
    private static readonly byte[] _key = System.Text.Encoding.UTF8.GetBytes("garage-bay-7");

    private static byte[] Scramble(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            data[i] ^= _key[i % _key.Length];
        }
        return data;
    }

    public static string Encrypt(string text)
    {
        return System.Convert.ToBase64String(Scramble(System.Text.Encoding.UTF8.GetBytes(text)));
    }

    public static string Decrypt(string text)
    {
        return System.Text.Encoding.UTF8.GetString(Scramble(System.Convert.FromBase64String(text)));
    }

    public static bool ContainsAny(string text, string[] tokens)
    {
        foreach (string token in tokens)
        {
            if (text.Contains(token))
            {
                return true;
            }
        }
        return false;
    }
}
