/// <summary>
/// The texts shown for each error code, a title and a body a code (row i is ErrorCode2 value i),
/// and the reason texts.
/// </summary>
internal sealed class Localizer<TKey>
{
    private static Localizer<TKey> _instance;

    private string[,] _texts = new string[0, 2];
    private string[] _reasons = new string[0];

    public static Localizer<TKey> GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Localizer<TKey>();
        }
        return _instance;
    }

    public void Init(string[,] texts)
    {
        _texts = texts;
    }

    public void InitReasons(string[] reasons)
    {
        _reasons = reasons;
    }

    public string GetTitle(ErrorCode2 code)
    {
        return Text(code, 0);
    }

    public string GetBody(ErrorCode2 code)
    {
        return Text(code, 1);
    }

    /// <summary>
    /// The text of a localisation key in the loaded language.
    /// </summary>
    public string Translate(string key)
    {
        return Localization.Get(key);
    }

    private string Text(ErrorCode2 code, int column)
    {
        int row = (int)code;
        return row < _texts.GetLength(0) ? _texts[row, column] : code.ToString();
    }
}
