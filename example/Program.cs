// Plays the engine's part: loads a scene, takes a step from each line of standard input (keys
// held for some frames, or a button) and prints what a screen would show after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "MenuScene");
Show();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
    if (words.Count == 0)
    {
        continue;
    }
    int frames = 1;
    if (int.TryParse(words[^1], out var count))
    {
        frames = count;
        words.RemoveAt(words.Count - 1);
    }
    if (words.All(Enum.GetNames<KeyCode>().Contains))
    {
        var keys = words.Select(Enum.Parse<KeyCode>).ToArray();
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            SceneManager.Frame(Scenes.FrameTime, keys);
        }
    }
    else if (words.Count != 1 || !Press(words[0]))
    {
        Console.WriteLine($"No key or button named '{string.Join(" ", words)}' here");
    }
    Show();
}

// Calls the public method of that name on the first behaviour that has it, as a wired button does.
static bool Press(string button)
{
    var (behaviour, method) = SceneManager.sceneObjects.SelectMany(o => o.GetComponents<MonoBehaviour>())
        .Select(b => (b, b.GetType().GetMethod(button, Type.EmptyTypes))).FirstOrDefault(p => p.Item2 != null);
    method?.Invoke(behaviour, null);
    return method != null;
}

static void Show()
{
    Console.WriteLine($"== {SceneManager.activeScene}, {Time.timeSinceLevelLoad:0.00} s");
    foreach (var obj in SceneManager.sceneObjects)
    {
        var shown = obj.GetComponents<Component>().Select(c => c switch
        {
            Text text => $"text \"{text.text}\"",
            Slider slider => $"value {slider.value}",
            Image image => $"fill {image.fillAmount:0.###}",
            Animator animator => "trigger " + animator.lastTrigger,
            SpriteRenderer sprite => "colour " + sprite.color,
            _ => null,
        }).Where(s => s != null).ToList();
        shown.Insert(0, $"{obj.name} ({obj.transform.position.x:0.00}, {obj.transform.position.y:0.00})");
        if (obj.layer != 0)
        {
            shown.Add("layer " + obj.layer);
        }
        if (!obj.activeSelf)
        {
            shown.Add("inactive");
        }
        Console.WriteLine("  " + string.Join(", ", shown));
    }
}
