// The start: does the engine's part for the game and no more. It registers the levels, loads "gameplay" and plays
// the key script read from standard input: each line "<seconds> [KEY ...]" holds those keys down for that long
// (left raise A, shoot S; right raise K, shoot L), then prints one status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Levels.Register();
Application.LoadLevel("gameplay");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#"))
        continue;
    Input.held.Clear();
    foreach (string key in words.Skip(1))
        Input.held.Add(Enum.Parse<KeyCode>(key));
    for (int frames = (int)Math.Round(double.Parse(words[0], CultureInfo.InvariantCulture) * 60); frames > 0; frames--)
        Application.RunFrame();
    Console.WriteLine(Status());
}

static string Status()
{
    string status = string.Format(CultureInfo.InvariantCulture, "[{0:F2}s] {1}", Time.realtimeSinceStartup, Application.loadedLevelName);
    if (Application.loadedLevelName != "gameplay")
        return status;
    Camera camera = Camera.main;
    return string.Format(CultureInfo.InvariantCulture, "{0} | {1} | {2} | shot {3} | puddles {4} | camera {5} size {6:F2} | timeScale {7}{8}",
        status, Describe(TurnManager.Get().playerLeft), Describe(TurnManager.Get().playerRight), FootShotGenerator.Get().shooting ? "flying" : "none",
        UnityEngine.Object.FindObjectsOfType<BloodPuddle>().Length, camera.transform.position, camera.orthographicSize, Time.timeScale,
        GameObject.Find("Checkmate(Clone)") == null ? "" : " | checkmate");
}

static string Describe(PlayerBehaviour player)
{
    return string.Format(CultureInfo.InvariantCulture, "{0} {1} hp {2} height {3:F2}", player.side, player.state,
        player.characterController.hp, player.mainLegController.GetComponent<Animator>().GetFloat("height"));
}
