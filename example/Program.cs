/*
 * Reads every click from standard input before building the scene, then advances the scene one
 * sixtieth of a second per step until the end time. A click that is due is pressed just before the
 * frame that uses it. A status line is printed after that frame and after each whole second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene and runs its frames at a fixed step until the time given on the
/// command line, pressing the player's clicks read from standard input, a line each: time in
/// seconds, button, screen x and y. After each click and each second it prints what a player
/// would see.
/// </summary>
public static class Program
{
    const float FrameTime = 1.0f / 60.0f;

    public static void Main(string[] args)
    {
        float endTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        Queue<float[]> clicks = new Queue<float[]>();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.StartsWith("#"))
            {
                // Each line becomes its list of numbers. A click needs at least four of them,
                // time, button, x and y, or the press below throws.
                clicks.Enqueue(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray());
            }
        }

        GameScene scene = GameScene.Build();
        float time = 0.0f;
        float nextReport = 1.0f;
        while (time < endTime)
        {
            // At most one click is taken per frame, so two clicks due at the same time go to two
            // successive frames.
            bool clicked = clicks.Count > 0 && clicks.Peek()[0] <= time;
            if (clicked)
            {
                float[] click = clicks.Dequeue();
                // Press only queues the button and the point for the next Step, which makes them
                // Input's state for that one frame.
                Engine.Press((int)click[1], click[2], click[3]);
            }
            Engine.Step(FrameTime);
            time += FrameTime;
            // time is a float sum of frame steps, so each second's report falls on the first frame
            // whose sum reaches the mark.
            bool second = time >= nextReport;
            if (clicked || second)
            {
                Report(scene, time);
            }
            if (second)
            {
                nextReport += 1.0f;
            }
        }
    }

    static void Report(GameScene scene, float time)
    {
        AudioSource[] layers = scene.music.audioSources;
        Enemy[] enemies = UnityEngine.Object.FindObjectsOfType<Enemy>();
        RaveTime[] zones = UnityEngine.Object.FindObjectsOfType<RaveTime>();
        GameObject[] lines = GameObject.FindGameObjectsWithTag("LINE");
        Console.WriteLine(string.Join(" | ",
            Format("{0:0.00}s", time),
            Format("music {0:0} {1:0} {2:0}", layers[0].volume, layers[1].volume, layers[2].volume),
            Format("DJ {0}", scene.dj.GetComponent<Animator>().GetInteger("ComboNum")),
            "tiles " + Names(scene.fever.tileTypeOne.Concat(scene.fever.tileTypeTwo)),
            "parallel " + Names(scene.fever.parallelObjects),
            Format("enemies {0}", EnemyManager.NUM_ENEMIES) + string.Concat(enemies.Select(e => Format(" ({0:0.0},{1:0.0},{2:0.0})", e.transform.position.x, e.transform.position.y, e.transform.position.z))),
            Format("zones {0}", zones.Length) + string.Concat(zones.Select(z => Format(" alpha {0:0.00}", z.GetComponent<MeshRenderer>().material.color.a))),
            Format("lines {0}", lines.Length) + string.Concat(lines.Select(l => " " + Point(l, 0) + "->" + Point(l, 1)))));
    }

    /// <summary>
    /// The invariant culture keeps a dot as the decimal mark, the same as the parsing in Main.
    /// </summary>
    static string Format(string format, params object[] values)
    {
        return string.Format(CultureInfo.InvariantCulture, format, values);
    }

    static string Names(IEnumerable<GameObject> objects)
    {
        return string.Join(" ", objects.Select(go => go.GetComponent<Renderer>().material.name));
    }

    static string Point(GameObject line, int index)
    {
        Vector3 p = line.GetComponent<LineRenderer>().GetPosition(index);
        return Format("({0:0.0},{1:0.0})", p.x, p.z);
    }
}
