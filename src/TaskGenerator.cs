/*
 * On each frame that taskPos has no children, loads a random prefab from task1 to task5 and places
 * it under taskPos.
 */
using UnityEngine;

public class TaskGenerator : MonoBehaviour
{
    public GameObject taskPos;
    GameObject taskRandom;
    void Update()
    {
        if (taskPos.transform.childCount <= 0)
        {
            int _num = Random.Range(1, 6);
            taskRandom = Resources.Load("task" + _num) as GameObject;
            Instantiate(taskRandom, taskPos.transform.position, Quaternion.identity, taskPos.transform);
        }
    }

}
