/*
 * Keeps a population of deer, sheep and tigers near the player. Each frame it counts the tagged
 * objects and, for each kind below its cap, places one new copy at a random offset.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
    Transform playerTrans;
    public GameObject deer;
    public GameObject sheep;
    public GameObject tiger;

    // Update is called once per frame
    void Update () {
        playerTrans = GameObject.FindGameObjectWithTag("Player").transform;
        GameObject[] deers = GameObject.FindGameObjectsWithTag("Deer");
        GameObject[] sheeps = GameObject.FindGameObjectsWithTag("Sheep");
        GameObject[] tigers = GameObject.FindGameObjectsWithTag("Tiger");
        if(deers.Length < 4)
        {
            RandomSpawn(deer);
        }
        if (sheeps.Length < 5)
        {
            RandomSpawn(sheep);
        }
        if (tigers.Length < 4)
        {
            RandomSpawn(tiger);
        }
    }

    public void RandomSpawn(GameObject enemyType)
    {
        // Integer Random.Range gives offsets from -500 to 499 on x and z, and the spawn sits 1
        // unit above the player's height.
        float x = Random.Range(-500, 500);
        float z = Random.Range(-500, 500);
        Instantiate(enemyType, playerTrans.position + new Vector3(x, 1, z), Quaternion.identity);
    }
}
