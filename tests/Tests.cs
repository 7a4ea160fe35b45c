/*
 * Tests build a fresh scene with the example's Scene, drive it with Start and Update messages, and
 * check fish counts, spawn timing, fish kinds, fish lifetime, channel volumes and which channel
 * plays a clip. xUnit makes a new Tests instance per test, so the constructor runs before each
 * one, emptying the scene, reseeding Random and resetting the frame step. Main's settings are not
 * reset there, so a test that needs them sets them itself.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The stand-in's scene and the scripts' statics are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    public Tests()
    {
        // Resources still holds the previous prefabs, but Build overwrites each key.
        foreach (var gameObject in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(gameObject);
        }
        // A fixed seed makes the random counts repeat, so the ranges below hold from run to run.
        UnityEngine.Random.InitState(1);
        Time.deltaTime = 0.02f;
    }

    private static Fish[] FishInScene() => Object.FindObjectsOfType<Fish>();

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Send("Update");
        }
    }

    [Fact]
    public void StartFillsTheSeaAndItsFishLeaveOverTheFirstMinute()
    {
        Scene.Build(new Vector3(100, 0, 0));
        Scene.Send("Start");
        Assert.Equal(75, FishInScene().Length);
        // Each fish is expected between 2 and 9 units from the origin in XY; the extra 0.001
        // absorbs float rounding.
        Assert.All(FishInScene(), f => Assert.InRange(Vector2.Distance(f.transform.position, new Vector2()), 1.999f, 9.001f));
        // 1500 frames of 0.02 s are 30 s, about half of the 0 to 60 s random lives, and the ship
        // 100 units away is beyond the 50 of the next test, so the count can only fall.
        Frames(1500);
        Assert.InRange(FishInScene().Length, 1, 74);
    }

    [Fact]
    public void ShipWithin50UnitsInXYSpawnsAtOnceThenEvery075To2Seconds()
    {
        // XY distance is exactly 50 (30, 40 gives 5 times 10), and z 500 is ignored.
        Scene.Build(new Vector3(30, 40, 500));
        Frames(1);
        Assert.Single(FishInScene());
        // 37 frames are 0.74 s, under the shortest wait, and 101 frames are 2.02 s, over the
        // longest.
        Frames(36);
        Assert.Single(FishInScene());
        Frames(64);
        Assert.True(FishInScene().Length >= 2);

        // sqrt(900 + 1608.01) is about 50.08, just outside the range, so 4 s add no fish.
        Main.PlayerShip.transform.position = new Vector3(30, 40.1f, 0);
        var before = FishInScene().Length;
        Frames(200);
        Assert.Equal(before, FishInScene().Length);

        // At 10 frames a second the wait still runs in seconds.
        Time.deltaTime = 0.1f;
        Main.PlayerShip.transform.position = new Vector3();
        // 21 frames of 0.1 s are 2.1 s, past the longest wait.
        Frames(21);
        Assert.True(FishInScene().Length > before);
    }

    [Fact]
    public void KindsFollowTheSpawnChancesAndNameThePrefab()
    {
        Scene.Build(new Vector3(100, 0, 0));
        for (int i = 0; i < 20; i++)
        {
            Scene.Send("Start");
        }
        var names = FishInScene().Select(f => f.gameObject.name).ToList();
        // 20 Starts of 75 fish each; 400 to 500 is 27 to 33 percent, 990 to 1100 is 66 to 73
        // percent.
        Assert.Equal(1500, names.Count);
        Assert.InRange(names.Count(n => n == "FishCoolCod(Clone)"), 400, 500);
        Assert.InRange(names.Count(n => n == "FishFishyFish(Clone)"), 990, 1100);
    }

    [Fact]
    public void SpawnedFishLeavesWhenItsWholeLifeIsOver()
    {
        Scene.Build(new Vector3());
        Frames(1);
        var fish = Assert.Single(FishInScene());
        Main.PlayerShip.transform.position = new Vector3(100, 0, 0);
        // 2990 frames are 59.8 s and 3010 are 60.2 s, so a spawned fish keeps the full 60 s rather
        // than a random life.
        Frames(2990);
        Assert.Contains(fish, FishInScene());
        Frames(20);
        Assert.DoesNotContain(fish, FishInScene());
    }

    [Fact]
    public void VolumesFollowTheSettingsAndMuteKeepsTheStoredVolume()
    {
        Main.SettingsSoundsVolume = 0.5f;
        Main.SettingsMusicVolume = 0.25f;
        Scene.Build(new Vector3(100, 0, 0));
        Scene.Send("Start");
        // The order follows channel creation in Build: four sound channels, then Music.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.25f }, Volumes());

        Main.SettingsSoundsMuted = true;
        Sounds.ChangeVolume();
        // Unmuting below gets back 0.5 because muting leaves the stored setting alone.
        Assert.Equal(new[] { 0f, 0f, 0f, 0f, 0.25f }, Volumes());

        Main.SettingsSoundsMuted = false;
        Main.SettingsMusicMuted = true;
        Sounds.ChangeVolume();
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0f }, Volumes());
    }

    private static float[] Volumes() => Object.FindObjectsOfType<AudioSource>().Select(s => s.volume).ToArray();

    [Fact]
    public void PlaySoundPlaysOnThePriorityChannelAndOneClipOfASet()
    {
        Scene.Build(new Vector3(100, 0, 0));
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var priority in Enum.GetValues<Sounds.SoundPriority>())
        {
            Sounds.PlaySound(new AudioClip { name = "Clip" }, priority);
        }
        for (int i = 0; i < 10; i++)
        {
            Sounds.PlaySound(new[] { new AudioClip { name = "A" }, new AudioClip { name = "B" } }, Sounds.SoundPriority.Critical);
        }
        Sounds.PlaySound(new AudioClip[0], Sounds.SoundPriority.Standard);

        var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        // Four priorities, ten plays of the set and one empty call make 15 lines.
        Assert.Equal(15, lines.Length);
        Assert.Equal(new[] { "Minor", "Standard", "Important", "Critical" }.Select(c => c + " plays Clip at volume 1"), lines.Take(4));
        // Distinct and Order keep only which clips were heard, so the test just needs both picked
        // among ten tries.
        Assert.Equal(new[] { "Critical plays A at volume 1", "Critical plays B at volume 1" }, lines.Skip(4).Take(10).Distinct().Order());
        Assert.StartsWith("No sounds in clip array", lines[14]);
    }
}
