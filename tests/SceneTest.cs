using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene with the game's statics set back, and reads what it logs.
public abstract class SceneTest
{
    protected const float FrameTime = 1.0f / 60.0f;
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.Clear();
        EnemyManager.NUM_ENEMIES = 0;
        MusicSynchronizer.instance = null;
        MiscSounds.instance = null;
        UnityEngine.Random.InitState(7);
        Console.SetOut(log);
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); ++frame)
        {
            Engine.Step(FrameTime);
        }
    }

    // Up to and through the frame on which the scripts see the next on beat.
    protected static void StepToOnBeat(BeatObserver observer)
    {
        do
        {
            Engine.Step(FrameTime);
        } while (observer.beatMask != BeatType.OnBeat);
        Engine.Step(FrameTime);
    }

    protected static void Click(GameObject target)
    {
        Engine.Press(0, target.transform.position.x, target.transform.position.z);
        Engine.Step(FrameTime);
    }

    // Inside InputController's after-beat window.
    protected static void ClickOnBeat(GameScene scene, GameObject speaker)
    {
        StepToOnBeat(scene.input.GetComponent<BeatObserver>());
        Click(speaker);
    }

    protected static void CloseTriangle(GameScene scene)
    {
        foreach (int speaker in new[] { 0, 1, 2, 0 })
        {
            ClickOnBeat(scene, scene.speakers[speaker]);
        }
    }

    protected static float[] Volumes(GameScene scene) => scene.music.audioSources.Select(layer => layer.volume).ToArray();

    protected static string[] Materials(params GameObject[][] groups) =>
        groups.SelectMany(group => group).Select(go => go.GetComponent<Renderer>().material.name).ToArray();
}
