using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DisableMe : MonoBehaviour
{
    public bool destroy;//destory after enabling and disabled image
    public float time = 0.5f;//contantly active timer

    void Start()
    {

    }

    /// <summary>
    /// Restarts on every enable, but disabling stops coroutines, so only one loop runs at a time.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(Disable());//shows images and wait
    }

    void Update()
    {

    }

    IEnumerator Disable()
    {
        yield return new WaitForSeconds(time);

        // Blinks: the image stays on for 1 s and off for 0.05 s, starting after the first time
        // value, 0.5 s by default.
        if (gameObject.GetComponent<Image>().enabled)//disabe image property off and enable image property on
        {
            time = 1;
            gameObject.GetComponent<Image>().enabled = false;
        }
        else if (!gameObject.GetComponent<Image>().enabled)
        {
            gameObject.GetComponent<Image>().enabled = true;
            time = 0.05f;
        }

        // Recurses forever; it ends only when the object is disabled or destroyed.
        StartCoroutine(Disable());//returns to it self
    }
}
