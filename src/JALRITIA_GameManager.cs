/*
 * The first instance becomes the static Instance and survives scene loads; later instances leave
 * Instance unchanged.
 */
using UnityEngine;
public class JALRITIA_GameManager : MonoBehaviour
{
    public static JALRITIA_GameManager Instance;

    public GameObject LoginDay;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
