using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty engine with its own PlayerPrefs file, captures what the game logs,
/// and fails the test if a script logged an error.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter stdout = Console.Out;
    private readonly TextWriter stderr = Console.Error;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly StringWriter Errors = new StringWriter();
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Console.SetOut(Log);
        Console.SetError(Errors);
        PlayerPrefs.FilePath = PrefsFile;
        Engine.Reset();
    }

    public void Dispose()
    {
        Engine.Shutdown();
        Console.SetOut(stdout);
        Console.SetError(stderr);
        File.Delete(PrefsFile);
        Assert.Equal("", Errors.ToString());
    }
}
