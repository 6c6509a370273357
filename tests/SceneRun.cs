using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a host scene with a script and returns everything it printed.
static class SceneRun
{
    public static string Output(string scene, string script = "")
    {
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
}
