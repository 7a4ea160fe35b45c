// The start: does the Unity engine's part for the scripts, no more. Arguments: the ship's x (default 0)
// and the sounds volume setting (default 1).
using System;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Object = UnityEngine.Object;

// Set before the scene is built so the scripts see it from their first message; float.Parse throws
// on text that is not a number.
Main.SettingsSoundsVolume = args.Length > 1 ? float.Parse(args[1]) : 1f;
Scene.Build(new Vector3(args.Length > 0 ? float.Parse(args[0]) : 0f, 0, 0));
// Awake already ran as each component was added, so Start is sent once, by hand, before any
// Update.
Scene.Send("Start");
foreach (var channel in Object.FindObjectsOfType<AudioSource>())
{
    Console.WriteLine($"{channel.gameObject.name} volume {channel.volume}");
}
var first = PrintFish("After Start");
// 500 frames at the default step of 0.02 s make the 10 s printed below.
for (int frame = 0; frame < 500; frame++)
{
    Scene.Send("Update");
}
var now = PrintFish("After 10 s");
// Except compares fish by reference, so the first count is fish destroyed since Start and the
// second is fish created since.
Console.WriteLine($"{first.Except(now).Count()} of the first fish left, {now.Except(first).Count()} spawned");
Sounds.PlaySound(new AudioClip { name = "Splash" }, Sounds.SoundPriority.Minor);
Sounds.PlaySound(new[] { new AudioClip { name = "Horn" }, new AudioClip { name = "Bell" } }, Sounds.SoundPriority.Critical);
Sounds.PlaySound(new AudioClip[0], Sounds.SoundPriority.Standard);

static Fish[] PrintFish(string when)
{
    var fish = Object.FindObjectsOfType<Fish>();
    Console.WriteLine($"{when}: {fish.Length} fish: " + string.Join(", ", fish.GroupBy(f => f.gameObject.name).Select(g => $"{g.Key} {g.Count()}")));
    return fish;
}

public static class Scene
{
    /// <summary>
    /// AddComponent sends Awake at once, so the channel children exist when Sounds wakes, and
    /// Main.PlayerShip is set before FishSpawner wakes.
    /// </summary>
    public static void Build(Vector3 shipPosition)
    {
        foreach (var kind in Enum.GetValues<Fish.FishTypes>())
        {
            var prefab = new GameObject("Fish" + kind);
            prefab.AddComponent<Fish>();
            // The key is Fish/Fish plus the kind, e.g. Fish/FishCoolCod; Add also takes the prefab
            // out of the scene, so it gets no messages and is never counted as a fish.
            Resources.Add("Fish/Fish" + kind, prefab);
        }
        var sounds = new GameObject("Sounds");
        foreach (var channel in new[] { "Critical", "Important", "Standard", "Minor", "Music" })
        {
            var child = new GameObject(channel);
            child.transform.parent = sounds.transform;
            child.AddComponent<AudioSource>();
        }
        sounds.AddComponent<Sounds>();
        var ship = new GameObject("PlayerShip");
        ship.transform.position = shipPosition;
        ship.AddComponent<PlayerShip>();
        new GameObject("FishSpawner").AddComponent<FishSpawner>();
    }

    // A frame: the message goes to every object in the scene as the frame begins.
    public static void Send(string message)
    {
        // The array is taken once, so objects created while the message runs get it only on the
        // next call.
        foreach (var gameObject in Object.FindObjectsOfType<GameObject>())
        {
            gameObject.SendMessage(message);
        }
    }
}
