using UnityEngine;
using System.Collections;

public class CubeDestroy : MonoBehaviour
{
    void Start()
    {
        // Runs once from Start; a disabled object is not destroyed until it has started.
        StartCoroutine(DestroyWait());//destroys after 3 seconds, since no longer use
    }

    IEnumerator DestroyWait()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
