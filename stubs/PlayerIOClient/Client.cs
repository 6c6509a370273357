// Stand-in for the PlayerIO client library's Client: a signed-in connection to the game's services.
namespace PlayerIOClient
{
    public class Client
    {
    }
}
