/// <summary>
/// An UIInput character validation script that allows only characters appropriate for login name input.
/// </summary>

public class LoginInput : UIInput
{
    private void Start()
    {
        // Returning (char)0 rejects the character, so only ASCII letters, digits, underscore, dot
        // and hyphen are accepted.
        onValidate += delegate(string text, int pos, char ch)
        {
            // A-Z
            if (ch >= 'A' && ch <= 'Z') return ch;

            // a-z
            if (ch >= 'a' && ch <= 'z') return ch;

            // 0-9
            if (ch >= '0' && ch <= '9') return ch;

            // _
            if (ch == '_') return ch;

            // .
            if (ch == '.') return ch;

            // -
            if (ch == '-') return ch;

            // Letter not allowed
            return (char)0;
        };
    }
}
