using System;
using System.IO;
using Xunit;

// The engine stand-in is one process-wide state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Catches what the stand-ins print (Debug.Log, ad calls, opened links).</summary>
public abstract class EngineTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter previous = Console.Out;

    protected EngineTest() { Console.SetOut(output); }

    protected string Printed { get { return output.ToString(); } }

    public void Dispose() { Console.SetOut(previous); }
}
