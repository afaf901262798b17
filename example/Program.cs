// The start: does the engine's part, running scene 0 from commands typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using Lean.Touch;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
UnityEngine.Random.InitState(args.Length > 0 ? int.Parse(args[0]) : 1);
Scene.Load();
Status();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var gm = GameManager.Instance;
    var button = gm.gameoverUI.activeSelf ? gm.restartButton : gm.gamewinUI.activeSelf ? gm.restartButton1 : null;
    switch (words.FirstOrDefault())
    {
        case "tap":
            LeanTouch.Tap();
            Engine.Frame();
            break;
        case "space":
            Input.pressed = KeyCode.Space;
            Engine.Frame();
            break;
        case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
            Engine.Run(seconds);
            break;
        case "click" when button != null:
            Scene.Click(button);
            break;
        case "click":
            Console.WriteLine("no panel shows");
            continue;
        default:
            Console.WriteLine("commands: tap, space, wait S, click");
            continue;
    }
    Status();
}

static void Status()
{
    var gm = GameManager.Instance;
    var player = Scene.Find("Player");
    var monster = Scene.Find("Monster")?.GetComponent<Enemy>();
    var camera = Scene.Find("Main Camera").transform.position;
    var panels = new[] { gm.StartText, gm.gameoverUI, gm.gamewinUI }.Where(p => p.activeSelf).Select(p => p.name);
    var bar = monster == null ? "gone" : monster.healthyBar.activeSelf ? $"bar {monster.healthyBarImage.fillAmount:0.0}" : "bar hidden";
    var colour = monster == null ? "" : $", colour {monster.spriteRenderer.color.r}/{monster.spriteRenderer.color.g}/{monster.spriteRenderer.color.b}";
    var spawned = Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.transform.position.x > -9 && o.transform.position.x <= 12)
        .Select(o => $"{o.name.Replace("(Clone)", "")}@{o.transform.position.x:0.0}");
    Console.WriteLine($"t={Time.time:0.00} {gm.currentState} | {gm.ScoreText.text} | {gm.HightScoreText.text} | panels: {string.Join(",", panels)}"
        + $" | player ({player.transform.position.x:0.00},{player.transform.position.y:0.00}) jumps {player.GetComponent<PlayerController>().jumpIndex}"
        + $" | monster {bar}{colour} | camera ({camera.x:0.00},{camera.y:0.00}) | effects {gm.effect.Count(e => e.activeSelf)} | {string.Join(" ", spawned)}");
}
