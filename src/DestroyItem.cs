/*
 * Removes its own GameObject eight seconds after Start, using a coroutine timer.
 */
using UnityEngine;
using System.Collections;

public class DestroyItem : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(DestroyWait());

    }

    IEnumerator DestroyWait()//destroys items collected player
    {
        yield return new WaitForSeconds(8);
        Destroy(gameObject);
    }
}
