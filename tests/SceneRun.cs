using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a host scene with a script and returns everything it printed.
static class SceneRun
{
    // Each run starts from the server's store as shipped and no saved preferences; setup may change them first.
    public static string Output(string scene, string script = "", Action setup = null)
    {
        Server.GameServer.Reset();
        UnityEngine.PlayerPrefs.DeleteAll();
        setup?.Invoke();
        TextWriter original = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Host.Runner.Run(scene, script);
        }
        finally
        {
            Console.SetOut(original);
        }
        return output.ToString();
    }

    // Fails unless each part appears in the output after the one before it.
    public static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (string part in parts)
        {
            int found = output.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(found >= 0, "missing, or out of order: " + part + "\n" + output);
            at = found + part.Length;
        }
    }
}
