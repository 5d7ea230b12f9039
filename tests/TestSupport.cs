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

/// <summary>Starts the Game scene of a mission, as Mission Select and the loading screen would.</summary>
public abstract class MissionTest : EngineTest
{
    protected static GameScene Mission(int mission)
    {
        Scenes.Boot("Game", mission);
        UnityEngine.Engine.Frame();
        return Scenes.Game;
    }

    /// <summary>Reports a contact the way the engine would: message sent to receiver, about other.</summary>
    protected static void Touch(UnityEngine.Component receiver, string message, UnityEngine.Component other)
    {
        receiver.gameObject.SendMessage(message, other as UnityEngine.Collider ?? other.GetComponent<UnityEngine.Collider>());
    }
}
