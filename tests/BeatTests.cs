/*
 * Each test builds a GameScene and advances it one frame at a time with Engine.Step, reading a
 * BeatObserver's beatMask to learn on which frames the scripts see a beat. The checks cover three
 * things: when beats arrive after the music's start delay, how the DJ table's scale and particles
 * respond to each on beat, and an enemy's walk to its end point followed by its dance and exit.
 * SceneTest resets the shared statics and the random seed before each test runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BeatTests : SceneTest
{
    [Theory]
    [InlineData(BeatValue.QuarterBeat, 0.5)]
    [InlineData(BeatValue.HalfBeat, 1.0)]
    public void ObserverSeesEachBeatOnOneFrameFromTheMusicStart(BeatValue beatValue, double interval)
    {
        GameScene scene = GameScene.Build();
        scene.beatCounter.beatValue = beatValue;
        BeatObserver observer = scene.djTable.GetComponent<BeatObserver>();
        List<double> beats = new List<double>();
        // The loop stops 2.5 intervals after the start delay, so it covers the beats at 0, 1 and 2
        // intervals. With QuarterBeat at 0.5 s that means startDelay, +0.5 and +1.0, and the loop
        // stops at +1.25.
        while (AudioSettings.dspTime < scene.music.startDelay + 2.5 * interval)
        {
            Engine.Step(FrameTime);
            // At the chosen beat value, any frame whose mask is not None must be an on beat.
            if (observer.beatMask != BeatType.None)
            {
                Assert.Equal(BeatType.OnBeat, observer.beatMask);
                beats.Add(AudioSettings.dspTime);
            }
        }

        Assert.Equal(3, beats.Count);
        for (int beat = 0; beat < 3; ++beat)
        {
            // Each beat must be seen at its time or up to 0.05 s (three 1/60 s frames) after it,
            // and never early.
            Assert.InRange(beats[beat] - (scene.music.startDelay + beat * interval), 0.0, 0.05);
        }
    }

    [Fact]
    public void DJTableSnapsToFullSizeAndRestartsItsParticlesOnEachOnBeat()
    {
        GameScene scene = GameScene.Build();
        BeatObserver observer = scene.djTable.GetComponent<BeatObserver>();
        ParticleSystem particles = scene.djTable.GetComponentInChildren<ParticleSystem>();
        StepToOnBeat(observer);
        Assert.True(particles.isPlaying);

        // The snap shows from the next frame, then it shrinks by 0.5 a second.
        Run(0.2f);
        // After 0.2 s the scale should be 1.5 − 0.1 = 1.4, within 0.01.
        Assert.Equal(1.5f - 0.5f * 0.2f, scene.djTable.transform.localScale.x, 0.01f);

        // The time is moved away from zero so that the next on beat can show the particles
        // restarting from 0.
        particles.time = 0.4f;
        StepToOnBeat(observer);
        Engine.Step(FrameTime);
        // The y axis is checked here, after x above, to show the snap applies to the whole scale.
        Assert.Equal(1.5f - 0.5f * FrameTime, scene.djTable.transform.localScale.y, 0.01f);
        Assert.Equal(0.0f, particles.time);
        Assert.True(particles.isPlaying);
    }

    [Fact]
    public void EnemyCrouchesThenStepsEveryFourthOnBeatAndDancesAwayAtItsEnd()
    {
        GameScene scene = GameScene.Build();
        // A very long timer keeps the manager from starting a wave, so spawner 0's single enemy is
        // the only one in the scene.
        scene.enemyManager.timerToNextSpawn = 1000.0f;
        scene.spawners[0].SetNumberOfEnemyToSpawn(1);
        Enemy enemy = null;
        while (enemy == null)
        {
            Engine.Step(FrameTime);
            enemy = Object.FindObjectsOfType<Enemy>().FirstOrDefault();
        }
        // Three steps away, before its Start runs.
        Vector3 start = enemy.transform.position;
        enemy.endPoint = start + new Vector3(0.0f, 0.0f, -3 * enemy.stepSize);
        Animator animator = enemy.GetComponent<Animator>();
        BeatObserver observer = enemy.GetComponent<BeatObserver>();
        List<int> crouches = new List<int>();
        List<float> walked = new List<float>();
        // The loop ends once the animator's toDance flag is set.
        while (!animator.GetBool("toDance"))
        {
            // The scripts see the beat on the coming frame.
            bool onBeat = observer.beatMask == BeatType.OnBeat;
            Engine.Step(FrameTime);
            if (onBeat)
            {
                walked.Add(Vector3.Distance(start, enemy.transform.position));
                // walked.Count now holds the number of this on beat, so crouches records which on
                // beats raised toHop.
                if (animator.GetBool("toHop"))
                {
                    crouches.Add(walked.Count);
                }
            }
            // The bound makes the test fail after twelve on beats instead of looping forever if
            // toDance is never set.
            Assert.InRange(walked.Count, 0, 12);
        }

        // The enemy faces −z, the direction of its end point.
        Assert.Equal(-1.0f, enemy.transform.forward.z, 0.001f);
        // The crouches come on the 4th and 8th on beats. walked is indexed from zero, so those on
        // beats are entries 3 and 7.
        Assert.Equal(new[] { 4, 8 }, crouches);
        // One step glided at the start, the next after the 5th on beat, the last after the 9th.
        Assert.Equal(enemy.stepSize, walked[4 - 1], 0.05f);
        Assert.Equal(2 * enemy.stepSize, walked[8 - 1], 0.05f);
        Assert.Equal(1, EnemyManager.NUM_ENEMIES);

        // Waiting 3.9 s and then 0.2 s more brackets the moment, about 4 s into the dance, when
        // HighwayToHell is added.
        Run(3.9f);
        Assert.Null(enemy.GetComponent<HighwayToHell>());
        Run(0.2f);
        Assert.NotNull(enemy.GetComponent<HighwayToHell>());
        float highest = 0.0f;
        // highest keeps the height from the last frame on which the enemy still existed.
        while (Object.FindObjectsOfType<Enemy>().Length > 0)
        {
            highest = enemy.transform.position.y;
            Engine.Step(FrameTime);
            Assert.InRange(highest, 0.0f, 15.0f);
        }
        // The exit takes the enemy to a height between 14 and 15 before it is removed.
        Assert.InRange(highest, 14.0f, 15.0f);
        Assert.Equal(0, EnemyManager.NUM_ENEMIES);
    }
}
