using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a freshly loaded "gameplay" level of the example, and reads what the game printed.
public abstract class GameTest : IDisposable
{
    readonly StringWriter console = new StringWriter();
    /// <summary>
    /// Field initialisers run before the constructor body, so this holds the console as it was
    /// before the redirect.
    /// </summary>
    readonly TextWriter previousConsole = Console.Out;

    protected GameTest()
    {
        Console.SetOut(console);
        // The controller and the time settings are global and outlive a test, so they are reset
        // before the level loads.
        Levels.Register();
        HumansAnimatorsController.Clear();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        Application.LoadLevel("gameplay");
        // One frame plus the keyless frame, so the level has started before any test acts.
        Run(1 / 60f);
    }

    public void Dispose() { Console.SetOut(previousConsole); }

    protected string Printed { get { return console.ToString(); } }

    /// <summary>
    /// Read live, so a test that spans a turn swap keeps its own reference.
    /// </summary>
    protected static PlayerBehaviour Attacker { get { return TurnManager.Get().attacker; } }
    protected static PlayerBehaviour Defender { get { return TurnManager.Get().defender; } }

    // Runs frames for that many seconds with those keys held, then the next frame with none.
    protected static void Run(float seconds, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        // Rounded to whole 60 Hz frames: 0.05 s gives 3 frames, and 0 gives none before the
        // keyless frame.
        for (int frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
            Application.RunFrame();
        // The last frame runs with no keys, so scripts see the keys released.
        Input.held.Clear();
        Application.RunFrame();
    }

    // The curtains open, then the first turn, its blockade over.
    protected static void StartMatch() { Run(2.5f); }

    protected static void Shoot() { Run(0.05f, Attacker.shootButton); }

    protected static Animator HumanAnimator(PlayerBehaviour.PlayerSide side)
    {
        // Single throws unless exactly one human has that side.
        return UnityEngine.Object.FindObjectsOfType<ThisIsHuman>().Single(h => h.side == side).GetComponent<Animator>();
    }

    protected static int Count<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }
}
