/*
 * Builds every object the game's scripts expect and links them through their public fields,
 * placing each one on the floor plane with the small static helpers. Each script's fields are set
 * right after AddComponent, so values it reads only in Start or later are already there.
 */
using UnityEngine;

/// <summary>
/// The host's part: the objects that the game's scene would hold, wired as the fields of the
/// game's scripts and their comments ask. The camera looks straight down, so a screen point x, y
/// is the floor point x, z. Art is blank: materials are plain named placeholders.
/// </summary>
public class GameScene
{
    public MusicSynchronizer music;
    public BeatCounter beatCounter;
    public MiscSounds sounds;
    public DJAnimation dj;
    public DJTable djTable;
    public FeverManager fever;
    public InputController input;
    public RaveTriangles raveTriangles;
    public GameObject[] speakers;
    public GameObject enemyPrefab;
    public EnemyManager enemyManager;
    public EnemySpawner[] spawners;

    public static GameScene Build()
    {
        GameScene scene = new GameScene();

        // Three layers of one song, and the beat counter that follows it.
        GameObject musicObject = new GameObject();
        scene.music = musicObject.AddComponent<MusicSynchronizer>();
        // The first element is read before the two AddComponent calls run, so it is whatever
        // AudioSource the object already holds after AddComponent<MusicSynchronizer>, or null if
        // it holds none; the other two are new sources.
        scene.music.audioSources = new[] { musicObject.GetComponent<AudioSource>(), musicObject.AddComponent<AudioSource>(), musicObject.AddComponent<AudioSource>() };
        // BeatCounter must share this object, because its Awake finds MusicSynchronizer with
        // GetComponent on its own object to read bpm.
        scene.beatCounter = musicObject.AddComponent<BeatCounter>();

        GameObject soundObject = new GameObject();
        scene.sounds = soundObject.AddComponent<MiscSounds>();
        scene.sounds.transition = new[] { soundObject.AddComponent<AudioSource>(), soundObject.AddComponent<AudioSource>() };
        scene.sounds.fail = soundObject.AddComponent<AudioSource>();
        scene.sounds.prismComplete = soundObject.AddComponent<AudioSource>();

        GameObject djObject = Place(new GameObject(), 8, 12);
        djObject.AddComponent<Animator>();
        scene.dj = djObject.AddComponent<DJAnimation>();

        scene.djTable = Place(new GameObject(), 8, 11).AddComponent<DJTable>();
        Child(scene.djTable.gameObject).AddComponent<ParticleSystem>();

        scene.fever = new GameObject().AddComponent<FeverManager>();
        scene.fever.musicSynchronizer = scene.music;
        scene.fever.DJAnim = scene.dj;
        scene.fever.tileNormal = Placeholder("tileNormal");
        scene.fever.tileNormal2 = Placeholder("tileNormal2");
        scene.fever.tileGreen = Placeholder("tileGreen");
        scene.fever.tileYellow = Placeholder("tileYellow");
        // The two tile sets sit on opposite diagonals around the floor centre 8, 6: type one at 4,
        // 2 and 12, 10, type two at 12, 2 and 4, 10. Both tiles of a set share one material
        // object.
        scene.fever.tileTypeOne = new[] { Tile(4, 2, scene.fever.tileNormal), Tile(12, 10, scene.fever.tileNormal) };
        scene.fever.tileTypeTwo = new[] { Tile(12, 2, scene.fever.tileNormal2), Tile(4, 10, scene.fever.tileNormal2) };
        scene.fever.parallelObjects = new[] { Tile(0, 6, Placeholder("wallLeft")), Tile(16, 6, Placeholder("wallRight")) };
        scene.fever.parallelMaterials = new[] { Placeholder("discoLeft"), Placeholder("discoRight") };

        GameObject cameraObject = new GameObject();
        // A height of 20 puts the ray origin above every collider here; the tallest, a speaker,
        // reaches only y 1.
        cameraObject.transform.position = new Vector3(8, 20, 6);

        GameObject inputObject = new GameObject();
        scene.input = inputObject.AddComponent<InputController>();
        // SelectedGameObject and RaveTriangles both call GetComponent<InputController>() on their
        // own object to reach its LineManager, so they must sit beside InputController.
        inputObject.AddComponent<SelectedGameObject>();
        scene.raveTriangles = inputObject.AddComponent<RaveTriangles>();
        scene.raveTriangles.zoneMaterial = Placeholder("raveZone");
        scene.input.camera = cameraObject.AddComponent<Camera>();
        scene.input.lm = inputObject.AddComponent<LineManager>();
        scene.input.raveTri = scene.raveTriangles;
        scene.input.fever = scene.fever;

        // A click at screen point 5, 9 sends a ray down from 5, 20, 9 that meets the first
        // speaker's box, which spans x 4.5 to 5.5 and z 8.5 to 9.5.
        scene.speakers = new[] { Speaker(5, 9), Speaker(11, 9), Speaker(8, 3), Speaker(2, 3), Speaker(14, 3) };

        // The prefab asset: inactive, so only its clones run.
        scene.enemyPrefab = new GameObject();
        // The prefab is deactivated before any component is added, so Enemy gets no Awake on the
        // asset itself.
        scene.enemyPrefab.SetActive(false);
        scene.enemyPrefab.AddComponent<Enemy>();
        scene.enemyPrefab.AddComponent<Animator>();
        scene.enemyPrefab.AddComponent<BoxCollider>();

        // One spawner walks enemies across from the left, the other down from the top.
        scene.enemyManager = new GameObject().AddComponent<EnemyManager>();
        // The first spawner moves along x, from 1, 6 to 17, 6. The second moves along z, from 8,
        // 13 to 8, -3. Each bound is scaled to the given size, so the first spawner's boxes are 2
        // across in x and 4 in z.
        scene.spawners = new[] { Spawner(scene, 1, 6, 17, 6, new Vector3(2, 1, 4)), Spawner(scene, 8, 13, 8, -3, new Vector3(4, 1, 2)) };
        scene.enemyManager.enemySpawners = scene.spawners;

        return scene;
    }

    static GameObject Place(GameObject go, float x, float z)
    {
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// The child is moved to its parent's floor point before it is parented, so it sits there
    /// whether parenting keeps the world position or the local one.
    /// </summary>
    static GameObject Child(GameObject parent)
    {
        GameObject child = Place(new GameObject(), parent.transform.position.x, parent.transform.position.z);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Each call makes a new material, so the name is the only thing Report can print to tell the
    /// placeholders apart.
    /// </summary>
    static Material Placeholder(string name)
    {
        Material material = new Material(Shader.Find("Standard"));
        material.name = name;
        return material;
    }

    static GameObject Tile(float x, float z, Material material)
    {
        GameObject tile = Place(new GameObject(), x, z);
        tile.AddComponent<MeshRenderer>().material = material;
        return tile;
    }

    /// <summary>
    /// A speaker gets a box one unit wide and two high that a downward ray can hit. Its child
    /// particle system is the one SelectedGameObject.ResetTrailEffect finds with
    /// GetComponentInChildren and stops.
    /// </summary>
    static GameObject Speaker(float x, float z)
    {
        GameObject speaker = Place(new GameObject(), x, z);
        speaker.tag = "STEREO";
        speaker.transform.localScale = new Vector3(1, 2, 1);
        speaker.AddComponent<BoxCollider>();
        Child(speaker).AddComponent<ParticleSystem>();
        return speaker;
    }

    static EnemySpawner Spawner(GameScene scene, float spawnX, float spawnZ, float endX, float endZ, Vector3 size)
    {
        EnemySpawner spawner = new GameObject().AddComponent<EnemySpawner>();
        spawner.spawnBound = Place(new GameObject(), spawnX, spawnZ);
        spawner.spawnBound.transform.localScale = size;
        spawner.endBound = Place(new GameObject(), endX, endZ);
        spawner.endBound.transform.localScale = size;
        spawner.enemies = new[] { scene.enemyPrefab };
        return spawner;
    }
}
