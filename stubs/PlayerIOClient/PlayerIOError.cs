// Stand-in for the PlayerIO client library's PlayerIOError: what a failed call reports.
using System;

namespace PlayerIOClient
{
    public class PlayerIOError : Exception
    {
        public PlayerIOError(string message) : base(message)
        {
        }
    }
}
