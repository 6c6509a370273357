/// <summary>
/// What signing in to the chat server reports.
/// </summary>
internal sealed class LoginResult
{
}
