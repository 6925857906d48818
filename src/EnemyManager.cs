/*
 * Every timerToNextSpawn seconds, hands a new enemy count to the two spawners in enemySpawners,
 * which needs at least two entries. The first three waves use fixed counts; later waves split a
 * growing total at random between both spawners.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public EnemySpawner[] enemySpawners;

    int[] numberOfEnemiesToSpawn = { 2, 4, 5 };
    int waveIndex = 0;
    int randomNumberOfEnemiesToSpawn = 0;

    static public int NUM_ENEMIES = 0;

    public float currentTimer = 0.0f;
    public float timerToNextSpawn = 10.0f;

    // Use this for initialization
    void Start ()
    {
        resetTimer();
	}

    void resetTimer()
    {
        currentTimer = timerToNextSpawn;
    }

    // Update is called once per frame
    void Update ()
    {
        currentTimer -= Time.deltaTime;

        if ( currentTimer <= 0.0f )
        {
            if ( waveIndex < numberOfEnemiesToSpawn.Length )
            {
                switch( waveIndex )
                {
                    case 0:
                        enemySpawners[0].SetNumberOfEnemyToSpawn(numberOfEnemiesToSpawn[waveIndex]);
                        break;
                    case 1:
                        enemySpawners[1].SetNumberOfEnemyToSpawn(numberOfEnemiesToSpawn[waveIndex]);
                        break;
                    case 2:
                        // Integer division: 5/2 gives 2 per spawner, and 5 becomes the starting
                        // total for the random waves.
                        enemySpawners[0].SetNumberOfEnemyToSpawn(numberOfEnemiesToSpawn[waveIndex]/2);
                        enemySpawners[1].SetNumberOfEnemyToSpawn(numberOfEnemiesToSpawn[waveIndex]/2);
                        randomNumberOfEnemiesToSpawn = numberOfEnemiesToSpawn[waveIndex];
                        break;
                }
                ++waveIndex;
            }
            else
            {
                // The integer Random.Range excludes its upper bound, so the first spawner gets 0
                // to total-1 and the second at least 1; with total 5, a roll of 3 gives 3 and 2.
                int numberOfEnemyForFirstSpawn = Random.Range(0, randomNumberOfEnemiesToSpawn);
                int numberOfEnemyForSecondSpawn = randomNumberOfEnemiesToSpawn - numberOfEnemyForFirstSpawn;

                enemySpawners[0].SetNumberOfEnemyToSpawn(numberOfEnemyForFirstSpawn);
                enemySpawners[1].SetNumberOfEnemyToSpawn(numberOfEnemyForSecondSpawn);

                // The total grows by one each later wave: 5, 6, 7.
                ++randomNumberOfEnemiesToSpawn;
                ++waveIndex;
            }

            resetTimer();
        }
    }
}
