using UnityEngine;
using System.Collections;

public class LogoAnimation : MonoBehaviour
{
    public Material MaterialUse;//at start the material used is black but 10% accquites white

    void Start()
    {
        StartCoroutine(LogoWait());
    }

    void Update()
    {

    }

    IEnumerator LogoWait()
    {

        // Each cycle is a coin flip: white holds 2 to 2.8 s, black holds 0 to 0.8 s.
        int colortype = Random.Range(0, 2);//once it started waits and then change material
        float timer = Random.Range(0.0f, 0.8f);

        if (colortype == 0)//to update the shader
        {
            // Changes the shared material asset, so every renderer using it flickers together.
            MaterialUse.SetColor("_Color", Color.white);
            timer = timer + 2;
        }
        else
        {
            MaterialUse.SetColor("_Color", Color.black);
        }

        yield return new WaitForSeconds(timer);
        StartCoroutine(LogoWait());
    }

}
