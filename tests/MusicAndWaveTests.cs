/*
 * The first test checks that MusicSynchronizer announces a start time and holds its three looping
 * layers silent until then, and that raising the music level turns up one more layer at a time.
 * The wave test counts every new enemy once and assigns it to the spawner whose end bound holds
 * its end point, recording cumulative counts after each wave. The last test runs Program.Main on
 * scripted clicks and matches the console output captured by SceneTest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicAndWaveTests : SceneTest
{
    [Fact]
    public void MusicStartsItsThreeLayersTogetherAndRaisesThemWithTheLevel()
    {
        GameScene scene = GameScene.Build();
        double announced = -1;
        // OnAudioStart is a static event, so the handler is removed after one frame to keep it
        // from firing during later tests.
        MusicSynchronizer.AudioStartAction hear = syncTime => announced = syncTime;
        MusicSynchronizer.OnAudioStart += hear;
        Engine.Step(FrameTime);
        MusicSynchronizer.OnAudioStart -= hear;

        // The announced start equals the current dspTime plus startDelay, to five decimal places.
        Assert.Equal(AudioSettings.dspTime + scene.music.startDelay, announced, 5);
        Assert.Equal(new[] { 1.0f, 0.0f, 0.0f }, Volumes(scene));
        // With the first frame already run, this stops just before the start, and the three frames
        // that follow take it just past the start.
        Run(scene.music.startDelay - 2 * FrameTime);
        Assert.All(scene.music.audioSources, layer => Assert.True(layer.loop && !layer.isPlaying));
        Run(3 * FrameTime);
        Assert.All(scene.music.audioSources, layer => Assert.True(layer.isPlaying));
        scene.music.SetMusicLevel(MusicSynchronizer.MusicLevel.Intermediate);
        Assert.Equal(new[] { 1.0f, 1.0f, 0.0f }, Volumes(scene));
        scene.music.SetMusicLevel(MusicSynchronizer.MusicLevel.Strong);
        Assert.Equal(new[] { 1.0f, 1.0f, 1.0f }, Volumes(scene));
    }

    /// <summary>
    /// Only x and z are compared, each against half the bound's scale, so a bound acts as a box
    /// centred on its position.
    /// </summary>
    static bool Inside(Vector3 point, GameObject bound) =>
        Math.Abs(point.x - bound.transform.position.x) <= bound.transform.localScale.x / 2 &&
        Math.Abs(point.z - bound.transform.position.z) <= bound.transform.localScale.z / 2;

    [Fact]
    public void WavesBringTwoThenFourThenTwoAndTwoThenRandomWavesGrowingByOne()
    {
        GameScene scene = GameScene.Build();
        foreach (EnemySpawner spawner in scene.spawners)
        {
            // Setting the maximum delay equal to the minimum fixes the spawn delay, so the timing
            // of the bursts is repeatable.
            spawner.spawnDelayMaxTime = spawner.spawnDelayMinTime;
        }
        HashSet<Enemy> seen = new HashSet<Enemy>();
        List<int[]> spawned = new List<int[]>();
        for (int wave = 1; wave <= 5; ++wave)
        {
            // A burst a second: each wave is out before the next.
            while (AudioSettings.dspTime < wave * scene.enemyManager.timerToNextSpawn + 9.9)
            {
                Engine.Step(FrameTime);
                // HashSet.Add returns false for an enemy already seen, so each enemy is checked
                // only once.
                foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType<Enemy>().Where(seen.Add))
                {
                    // A new enemy's end point must lie in exactly one spawner's end bound, and it
                    // must appear at y 0 inside that same spawner's spawn bound.
                    EnemySpawner spawner = Assert.Single(scene.spawners, s => Inside(enemy.endPoint, s.endBound));
                    Assert.True(Inside(enemy.transform.position, spawner.spawnBound) && enemy.transform.position.y == 0);
                }
            }
            // The counts are cumulative. Each entry is the number of enemies seen so far whose end
            // point lies in that spawner's end bound.
            spawned.Add(scene.spawners.Select(s => seen.Count(e => Inside(e.endPoint, s.endBound))).ToArray());
            Assert.Equal(seen.Count, EnemyManager.NUM_ENEMIES);
        }

        // Cumulative counts of {2,0}, then {2,4}, then {4,6} mean wave 1 sends 2 to the first
        // spawner, wave 2 sends 4 to the second, and wave 3 sends 2 to each.
        Assert.Equal(new[] { 2, 0 }, spawned[0]);
        Assert.Equal(new[] { 2, 4 }, spawned[1]);
        Assert.Equal(new[] { 4, 6 }, spawned[2]);
        // Only the totals are fixed because the split is random: 10 + 5 = 15 and 15 + 6 = 21, so
        // waves 4 and 5 bring 5 and 6 enemies.
        Assert.Equal(new[] { 15, 21 }, new[] { spawned[3].Sum(), spawned[4].Sum() });
    }

    [Fact]
    public void ExampleRunsTheClickFileAndPrintsWhatThePlayerSees()
    {
        // Input comes from clicks.txt, which sits beside the test binaries.
        Console.SetIn(new StreamReader(Path.Combine(AppContext.BaseDirectory, "clicks.txt")));
        Program.Main(new[] { "40" });

        string output = log.ToString();
        Assert.Contains("Miss!\n", output);
        Assert.Contains("Pressed middle click.", output);
        // This line shows the peak state: all three layers on, DJ at 3, green and yellow tiles,
        // and disco walls.
        Assert.Contains("| music 1 1 1 | DJ 3 | tiles tileGreen tileGreen tileYellow tileYellow | parallel discoLeft discoRight |", output);
        Assert.Matches(@"\| enemies [1-9] \(.*\| zones 1 alpha", output);
        // The run's last line, stamped between 40.00 and 40.99 s, must show everything back at its
        // basic state.
        Assert.Matches(@"40\.\d\ds \| music 1 0 0 \| DJ 1 \| tiles tileNormal tileNormal tileNormal2 tileNormal2 \| parallel wallLeft wallRight \|", output);
    }
}
