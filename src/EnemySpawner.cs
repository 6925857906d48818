/*
 * Spawns enemy prefabs in random bursts inside one box-shaped area and gives each a random end
 * point inside another. Start turns the two bound objects into axis-aligned boxes;
 * SetNumberOfEnemyToSpawn loads a count and starts a random delay; Update counts that delay down
 * and, when it expires, spawns a burst and restarts it until the count runs out.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject spawnBound;
    public GameObject endBound;
    public GameObject[] enemies;

    struct boundCoordinate
    {
        public Vector3 min;
        public Vector3 max;
    }

    boundCoordinate spawnBoundCoordinate;
    boundCoordinate endBoundCoordinate;

    int numberOfEnemyToSpawn = 0;

    float timeToNextSpawn = 1.0f;
    public float spawnDelayMinTime = 1.0f;
    public float spawnDelayMaxTime = 3.0f;

    bool isSpawning = false;

    // Use this for initialization
    void Start ()
    {
        //Spawn Bound
        spawnBoundCoordinate.min.x = spawnBound.transform.position.x - spawnBound.transform.localScale.x * 0.5f;
        // Each box is the bound's position plus or minus half its localScale per axis, with no
        // rotation applied; a bound at x 4 with scale 2 spans 3 to 5.
        spawnBoundCoordinate.min.y = spawnBound.transform.position.y - spawnBound.transform.localScale.y * 0.5f;
        spawnBoundCoordinate.min.z = spawnBound.transform.position.z - spawnBound.transform.localScale.z * 0.5f;

        spawnBoundCoordinate.max.x = spawnBound.transform.position.x + spawnBound.transform.localScale.x * 0.5f;
        spawnBoundCoordinate.max.y = spawnBound.transform.position.y + spawnBound.transform.localScale.y * 0.5f;
        spawnBoundCoordinate.max.z = spawnBound.transform.position.z + spawnBound.transform.localScale.z * 0.5f;

        //End Bound
        endBoundCoordinate.min.x = endBound.transform.position.x - endBound.transform.localScale.x * 0.5f;
        endBoundCoordinate.min.y = endBound.transform.position.y - endBound.transform.localScale.y * 0.5f;
        endBoundCoordinate.min.z = endBound.transform.position.z - endBound.transform.localScale.z * 0.5f;

        endBoundCoordinate.max.x = endBound.transform.position.x + endBound.transform.localScale.x * 0.5f;
        endBoundCoordinate.max.y = endBound.transform.position.y + endBound.transform.localScale.y * 0.5f;
        endBoundCoordinate.max.z = endBound.transform.position.z + endBound.transform.localScale.z * 0.5f;
    }

    public void SetNumberOfEnemyToSpawn(int number)
    {
        numberOfEnemyToSpawn = number;

        // A count of zero leaves spawning off.
        isSpawning = number > 0;

        // Replaces any count still pending and restarts the delay, so a new order discards the old
        // remainder.
        timeToNextSpawn = Random.Range(spawnDelayMinTime, spawnDelayMaxTime);
    }

    void SpawnEnemy(GameObject enemy)
    {
        // Placed at y 0 with random x and z inside the spawn box; only x and z of the end box are
        // used.
        GameObject enemyInstance = Instantiate(enemy, new Vector3(Random.Range(spawnBoundCoordinate.min.x, spawnBoundCoordinate.max.x), 0, Random.Range(spawnBoundCoordinate.min.z, spawnBoundCoordinate.max.z)), Quaternion.identity);

        enemyInstance.GetComponent<Enemy>().endPoint = new Vector3(Random.Range(endBoundCoordinate.min.x, endBoundCoordinate.max.x), 0, Random.Range(endBoundCoordinate.min.z, endBoundCoordinate.max.z));

        ++EnemyManager.NUM_ENEMIES;
        --numberOfEnemyToSpawn;
    }
    
	// Update is called once per frame
	void Update ()
    {
        if ( isSpawning == true )
        {
            timeToNextSpawn -= Time.deltaTime;
        }
        
        if ( timeToNextSpawn <= 0.0f && isSpawning == true )
        {
            // The integer Random.Range excludes its upper bound, so a burst spawns 1 to count-1
            // enemies; with 4 pending it spawns 1 to 3, and with 1 pending it returns the minimum
            // 1, emptying the count.
            int random = Random.Range(1, numberOfEnemyToSpawn);

            for ( int i = 0; i < random; ++i )
            {
                SpawnEnemy( enemies[ Random.Range( 0, enemies.Length ) ] );
            }

            if ( numberOfEnemyToSpawn <= 0 )
            {
                isSpawning = false;
            }

            timeToNextSpawn = Random.Range(spawnDelayMinTime, spawnDelayMaxTime);
        }
	}
}
