// The start: builds the scene and plays the game from commands typed on standard input, one a line,
// printing after each what the screen would show. The engine's log goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

if (args.Length > 0)
    UnityEngine.Random.InitState(int.Parse(args[0]));
Scene scene = Scene.Build();
Engine.Frame(0f);
Console.WriteLine(scene.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float seconds = 0f;
    bool timed = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
    string button = words.Length == 1 ? words[0] : "";
    if (words.Length == 3 && words[0] == "hold" && timed && words[1].All("wasd".Contains))
        scene.Hold(seconds, words[1].Select(key => Enum.Parse<KeyCode>(key.ToString(), true)).ToArray());
    else if (words.Length == 2 && words[0] == "wait" && timed)
        scene.Play(seconds);
    else if (button == "space")
        scene.Hold(Scene.Frame, KeyCode.Space);
    else if (button == "pause")
        scene.Click(scene.GameManager.InvokeOnPausePressed);
    else if (button == "continue")
        scene.Click(scene.GameManager.InokeOnContinuePressed);
    else if (button == "restart")
        scene.Click(scene.GameManager.RestartGame);
    else
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    Console.WriteLine(scene.Screen());
}
