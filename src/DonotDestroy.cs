/*
 * Keeps the first GameObject to run Start across scene loads and destroys any later copy.
 */
using UnityEngine;

public class DonotDestroy : MonoBehaviour
{
    public static GameObject instanc;

    void Start()
    {
        if (instanc == null)
        {
            DontDestroyOnLoad(gameObject);
            instanc = gameObject;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {

    }
}
