using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Svelto.Command;
using Xunit;

public class DebugToolsTests
{
    [Fact]
    public void DebugSceneShowsConsoleWindowPromptMemoryReportAndGizmo()
    {
        string script = string.Concat(Enumerable.Range(1, 25).Select(i => "print line " + i + "\n"))
            + "wait 55\nkey F11 2\nkey F12 2\nwait 3\nturn 90\nwait 3\n";
        string output = SceneRun.Output("debug", script);
        SceneRun.InOrder(output, "Gizmos: line (0.0, 0.0, 0.0) to (0.0, 0.0, 5.0)",
            "GUI label at 0: line 6\n", "GUI label at 304: line 25\n",
            "> key F11", "Finish collect of leak occurrences: ", "> key F12", "Resources: unloading unused assets", "Mono used: ");
        Assert.Single(output.Split('\n'), l => l.StartsWith("Gizmos:"));
        Assert.DoesNotContain(": line 5\n", output);
        string screen = output.Substring(output.IndexOf("--- screen ---"));
        Assert.DoesNotContain("DrawLag", screen);
        Assert.DoesNotContain("ConsolesAsset", screen);
        Assert.Contains("ConsolesAsset", SceneRun.Output("debug", "wait 5"));
    }

    sealed class Logged : ICommand, IInjectableCommand
    {
        readonly List<string> _log;
        readonly string _name;
        object _data;
        public Logged(List<string> log, string name) { _log = log; _name = name; }
        public void Execute() { _log.Add(_name + _data); }
        public ICommand Inject(object dependency) { _data = dependency; return this; }
    }

    sealed class Multi : ICommand, IMultiInjectableCommand
    {
        readonly List<string> _log;
        object[] _data;
        public Multi(List<string> log) { _log = log; }
        public void Execute() { _log.Add("multi" + string.Join(",", _data)); }
        public ICommand Inject(object[] dependencies) { _data = dependencies; return this; }
    }

    [Fact]
    public void CommandRegistryRunsNewestFirstHandsArgumentsAndForgetsRemoved()
    {
        var log = new List<string>();
        var registry = new CommandRegistry();
        var first = new Logged(log, "first");
        registry.Add("k", first);
        registry.Add("k", new Multi(log));
        registry.Add("other", new Logged(log, "other"));
        registry.Dispatch("k", 1, 2);
        Assert.Equal(new[] { "multi1,2", "first1" }, log);

        log.Clear();
        registry.Remove("k", first);
        registry.Dispatch("k");
        registry.Dispatch("none");
        Assert.Equal(new[] { "multi1,2" }, log);
        Assert.Throws<IndexOutOfRangeException>(() => registry.Dispatch("other", new object[0]));
    }

    [Fact]
    public void StatUpdateIsTenBytesAndRefusesIdsPastAByte()
    {
        byte[] bytes = new StatUpdateMessage(200, (InGameStatId)7, 123456u, 99u).Serialize();
        Assert.Equal(10, bytes.Length);
        var back = new StatUpdateMessage(bytes);
        Assert.Equal((200, (InGameStatId)7, 123456u, 99u), (back.GetPlayerId(), back.GetStatId(), back.GetValue(), back.GetTimestamp()));

        Assert.Throws<OverflowException>(() => new StatUpdateMessage(256, (InGameStatId)1, 0, 0).Serialize());
        Assert.Throws<OverflowException>(() => new StatUpdateMessage(-1, (InGameStatId)1, 0, 0).Serialize());
        Assert.Throws<OverflowException>(() => new StatUpdateMessage(1, (InGameStatId)300, 0, 0).Serialize());
        Assert.Throws<EndOfStreamException>(() => new StatUpdateMessage(new byte[9]));
    }
}
