/*
 * Clicks are pressed at a speaker's x and z after stepping to an on beat, and the tests then read
 * the LINE-tagged line renderers, the RaveTime zones, the DJ animator's ComboNum, the music layer
 * volumes and the fever objects' material names. Closing the path 0-1-2-0 makes a zone and raises
 * the combo, which raises the music level and swaps materials as the count grows. A miss, by
 * picking a fourth speaker or by clicking late, clears the selection and returns the music and
 * materials to their basic state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    /// <summary>
    /// This gathers every line present at the moment, found by the LINE tag.
    /// </summary>
    static LineRenderer[] Lines()
    {
        return GameObject.FindGameObjectsWithTag("LINE").Select(line => line.GetComponent<LineRenderer>()).ToArray();
    }

    [Fact]
    public void OnBeatClicksSelectSpeakersAndOtherClicksChangeNothing()
    {
        GameScene scene = GameScene.Build();
        GameObject first = scene.speakers[0];
        GameObject second = scene.speakers[1];
        ClickOnBeat(scene, first);
        ClickOnBeat(scene, second);

        // The second speaker clicked becomes the latest one selected.
        Assert.True(scene.raveTriangles.isGameObjectSelectedBefore(second));
        Assert.Contains(scene.sounds.transition, sound => sound.isPlaying);
        Assert.True(second.GetComponentInChildren<ParticleSystem>().isPlaying);
        // The line at index 1 starts at the first speaker's ground position; y is not compared.
        Vector3 from = Lines()[1].GetPosition(0);
        Assert.Equal((first.transform.position.x, first.transform.position.z), (from.x, from.z));

        // Off the beat on the bare floor, then on the beat back on the first speaker.
        StepToOnBeat(scene.input.GetComponent<BeatObserver>());
        Run(0.25f);
        // The point (8, 6) is bare floor in the built scene, per the comment above.
        Engine.Press(0, 8.0f, 6.0f);
        Engine.Step(FrameTime);
        ClickOnBeat(scene, first);
        // There are still two lines and no zone, because going back to the first speaker with only
        // two chosen closes nothing.
        Assert.Equal(2, Lines().Length);
        Assert.Empty(Object.FindObjectsOfType<RaveTime>());
        // The repeated speaker becomes the latest selected again.
        Assert.True(scene.raveTriangles.isGameObjectSelectedBefore(first));

        // Past the after-beat window, but just before the next on beat.
        StepToOnBeat(scene.input.GetComponent<BeatObserver>());
        Run(0.4f);
        Click(scene.speakers[2]);
        Assert.True(scene.raveTriangles.isGameObjectSelectedBefore(scene.speakers[2]));
        // No fail sound plays, so a click just before an on beat still counts as a hit.
        Assert.False(scene.sounds.fail.isPlaying);
    }

    [Fact]
    public void ClosedTrianglesBecomeRaveZonesAndRaiseTheComboToFever()
    {
        GameScene scene = GameScene.Build();
        Animator dj = scene.dj.GetComponent<Animator>();
        // This closes the triangle 0-1-2-0 with four on-beat clicks.
        CloseTriangle(scene);

        Vector3[] corners = Assert.Single(Object.FindObjectsOfType<RaveTime>()).GetComponent<MeshFilter>().mesh.vertices;
        // The zone mesh's first three vertices match the speakers' x and z in click order.
        Assert.Equal(scene.speakers.Take(3).Select(s => (s.transform.position.x, s.transform.position.z)), corners.Take(3).Select(c => (c.x, c.z)));
        Assert.Empty(Lines());
        Assert.True(scene.sounds.prismComplete.isPlaying);
        // A combo of 1 leaves the music at its first layer.
        Assert.Equal(1, dj.GetInteger("ComboNum"));
        Assert.Equal(new[] { 1.0f, 0.0f, 0.0f }, Volumes(scene));

        CloseTriangle(scene);
        Assert.Equal(2, dj.GetInteger("ComboNum"));
        // The second triangle turns on the second layer.
        Assert.Equal(new[] { 1.0f, 1.0f, 0.0f }, Volumes(scene));
        // The materials are listed for tileTypeOne's objects first, then tileTypeTwo's.
        Assert.Equal(new[] { "tileGreen", "tileGreen", "tileYellow", "tileYellow" }, Materials(scene.fever.tileTypeOne, scene.fever.tileTypeTwo));

        CloseTriangle(scene);
        Assert.Equal(3, dj.GetInteger("ComboNum"));
        Assert.Equal(new[] { 1.0f, 1.0f, 1.0f }, Volumes(scene));
        Assert.Equal(new[] { "discoLeft", "discoRight" }, Materials(scene.fever.parallelObjects));
        BeatObserver observer = scene.fever.GetComponent<BeatObserver>();
        // The tiles are read one on beat after the third triangle, then compared with the next on
        // beat.
        StepToOnBeat(observer);
        string[] tiles = Materials(scene.fever.tileTypeOne, scene.fever.tileTypeTwo);
        StepToOnBeat(observer);
        // [green, green, yellow, yellow] becomes [yellow, yellow, green, green], so the two tile
        // types swap materials on each on beat.
        Assert.Equal(tiles.Reverse(), Materials(scene.fever.tileTypeOne, scene.fever.tileTypeTwo));
    }

    [Fact]
    public void RaveZoneFadesInAndOutAndSendsTheEnemiesInsideDancingAway()
    {
        GameScene scene = GameScene.Build();
        // The first enemy is placed inside the triangle the speakers will form and the second
        // outside it, and both are given end points further along z.
        Enemy inside = Object.Instantiate(scene.enemyPrefab, new Vector3(8, 0, 6), Quaternion.identity).GetComponent<Enemy>();
        inside.endPoint = new Vector3(8, 0, -20);
        Enemy outside = Object.Instantiate(scene.enemyPrefab, new Vector3(8, 0, 14), Quaternion.identity).GetComponent<Enemy>();
        outside.endPoint = new Vector3(8, 0, 30);
        CloseTriangle(scene);

        RaveTime zone = Assert.Single(Object.FindObjectsOfType<RaveTime>());
        Material material = zone.GetComponent<MeshRenderer>().material;
        // Halfway through the fade-in, alpha is at half the zone's opacity, so the fade is linear.
        Run(zone.fadeInStartTimer / 2);
        Assert.Equal(0.5f * zone.opacity, material.color.a, 0.05f);
        Run(zone.fadeInStartTimer / 2);
        Assert.Equal(zone.opacity, material.color.a, 0.05f);
        // Halfway between the end of the fade-in and raveStartTimer, alpha is back at half
        // opacity, and the enemy inside is already dancing.
        Run((zone.raveStartTimer - zone.fadeInStartTimer) / 2);
        Assert.Equal(0.5f * zone.opacity, material.color.a, 0.05f);
        Assert.True(inside.GetComponent<Animator>().GetBool("toDance"));
        // The extra 0.1 s leaves a margin before checking that the zone has been removed.
        Run((zone.raveStartTimer - zone.fadeInStartTimer) / 2 + 0.1f);
        Assert.Empty(Object.FindObjectsOfType<RaveTime>());

        // Three seconds later only the outside enemy is left; it is not dancing and has walked
        // past z 15 toward its end point.
        Run(3.0f);
        Assert.Equal(new[] { outside }, Object.FindObjectsOfType<Enemy>());
        Assert.False(outside.GetComponent<Animator>().GetBool("toDance"));
        Assert.True(outside.transform.position.z > 15.0f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MissClearsTheSelectionAndBringsAllBackFromTheFever(bool fourthSpeaker)
    {
        GameScene scene = GameScene.Build();
        // Four triangles in a row take the combo past the three-layer fever.
        for (int hit = 0; hit < 4; ++hit)
        {
            CloseTriangle(scene);
        }
        ClickOnBeat(scene, scene.speakers[0]);
        ClickOnBeat(scene, scene.speakers[1]);
        // The two ways to miss are picking a fourth speaker after three have been chosen, or
        // clicking past the after-beat window.
        if (fourthSpeaker)
        {
            ClickOnBeat(scene, scene.speakers[2]);
            ClickOnBeat(scene, scene.speakers[3]);
        }
        else
        {
            // Past the after-beat window.
            StepToOnBeat(scene.input.GetComponent<BeatObserver>());
            Run(0.25f);
            Click(scene.speakers[2]);
        }

        // Both paths end in the same reset state, which starts with the logged Miss.
        Assert.Contains("Miss!", log.ToString());
        Assert.DoesNotContain(scene.speakers, s => scene.raveTriangles.isGameObjectSelectedBefore(s));
        Assert.Empty(Lines());
        Assert.DoesNotContain(scene.speakers, s => s.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.True(scene.sounds.fail.isPlaying);
        // After the miss ComboNum reads 1, and the next triangle below still leaves only the first
        // layer on.
        Assert.Equal(1, scene.dj.GetComponent<Animator>().GetInteger("ComboNum"));
        Assert.Equal(new[] { 1.0f, 0.0f, 0.0f }, Volumes(scene));
        Assert.Equal(new[] { "tileNormal", "tileNormal", "tileNormal2", "tileNormal2" }, Materials(scene.fever.tileTypeOne, scene.fever.tileTypeTwo));
        Assert.Equal(new[] { "wallLeft", "wallRight" }, Materials(scene.fever.parallelObjects));

        // The combo starts again from the first hit.
        CloseTriangle(scene);
        Assert.Equal(new[] { 1.0f, 0.0f, 0.0f }, Volumes(scene));
    }
}
