/*
 * Spawns the player and sets its colour from equip flags stored as strings in PlayerPrefs. In
 * Awake it finds four spawn points by object name and picks one at random. It then creates player
 * prefabs at that point, chosen by the flags. Each frame it sets the frame rate and tints the
 * object named "brown_bea4".
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    Transform spawnPos1;
    Transform spawnPos2;
    Transform spawnPos3;
    Transform spawnPos4;
    public GameObject rex;
    public GameObject red;
    public GameObject tric;
    GameObject player;
    void Awake()
    {
        // The integer form of Random.Range excludes its upper bound, so _num is 0 to 3, one valid
        // index into randPos.
        int _num = Random.Range(0, 4);
        spawnPos1 = GameObject.Find("p1").GetComponent<Transform>();
        spawnPos2 = GameObject.Find("p2").GetComponent<Transform>();
        spawnPos3 = GameObject.Find("p3").GetComponent<Transform>();
        spawnPos4 = GameObject.Find("p4").GetComponent<Transform>();

        Transform[] randPos = { spawnPos1, spawnPos2, spawnPos3, spawnPos4 };

        // On a first run no equip key exists yet, so the default is marked equipped, and rex is
        // spawned just below.
        if (!PlayerPrefs.HasKey("hasEquipDefault"))
        {
            PlayerPrefs.SetString("hasEquipDefault", "true");
        }
        // Rex spawns for either the default flag or skin 3. Each check here is independent, so
        // every flag set to "true" adds its own instance, parented to the same spawn point.
        if (PlayerPrefs.GetString("hasEquipDefault") == "true" || PlayerPrefs.GetString("hasEquipSkin3") == "true")
        {
            Instantiate(rex, randPos[_num].position, Quaternion.identity, randPos[_num]);
        }
        if (PlayerPrefs.GetString("hasEquipSkin1") == "true")
        {
            Instantiate(tric, randPos[_num].position, Quaternion.identity, randPos[_num]);
        }
        if (PlayerPrefs.GetString("hasEquipSkin2") == "true")
        {
            Instantiate(red, randPos[_num].position, Quaternion.identity, randPos[_num]);
        }
    }


    // Update is called once per frame
    void Update()
    {
        // These colour checks run in order every frame, so when several flags are "true" the last
        // one wins. For example, default and skin 3 both set leaves the material red.
        Application.targetFrameRate = 30;
        if (PlayerPrefs.GetString("hasEquipDefault") == "true")
        {
            SkinnedMeshRenderer armor = GameObject.Find("brown_bea4").GetComponent<SkinnedMeshRenderer>();
            armor.materials[0].color = Color.white;
        }
        if (PlayerPrefs.GetString("hasEquipSkin1") == "true")
        {
            SkinnedMeshRenderer armor = GameObject.Find("brown_bea4").GetComponent<SkinnedMeshRenderer>();
            armor.materials[0].color = Color.black;
        }
        if (PlayerPrefs.GetString("hasEquipSkin2") == "true")
        {
            SkinnedMeshRenderer armor = GameObject.Find("brown_bea4").GetComponent<SkinnedMeshRenderer>();
            armor.materials[0].color = Color.grey;
        }
        if (PlayerPrefs.GetString("hasEquipSkin3") == "true")
        {
            SkinnedMeshRenderer armor = GameObject.Find("brown_bea4").GetComponent<SkinnedMeshRenderer>();
            armor.materials[0].color = Color.red;
        }
    }
}
