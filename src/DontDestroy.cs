/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of any later copy.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    static DontDestroy instance;

    void Awake()
    {

        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
}
