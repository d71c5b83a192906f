using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuAnimate : MonoBehaviour
{
    public GameObject[] MainMenuBtn;
    public GameObject LevelSelection;
    public GameObject Loading;
    public bool Starter = true;

    void Start()//starts the neccesities and game objects and mainmenu to plays effects and shows
    {
        // Forces a 1024x576 fullscreen resolution, the same as GameManager.
        Screen.SetResolution(1024, 576, true);
        if (Starter)
        {
            foreach (GameObject g in MainMenuBtn)
            {
                g.GetComponent<EasyTween>().OpenCloseObjectAnimation();//plays mainmenu option; (computer the objects under MainMenuCanvas)
            }
            Starter = false;
        }
    }

    public void MainMenuAnimation()//allows to play the animations
    {
        foreach (GameObject g in MainMenuBtn)
        {
            g.GetComponent<EasyTween>().OpenCloseObjectAnimation();//player effects releavant plays under the mainmenu canvas
        }
    }

    public void PlayGame()//to play the entire game after mainmenu
    {
        // Buttons stay locked for the 4 s wait so Play cannot be pressed twice.
        foreach (GameObject g in MainMenuBtn)
        {
            g.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            if (g.gameObject.GetComponent<Button>() != null)
            {
                g.gameObject.GetComponent<Button>().interactable = false;//interactable to player based on gemaplay
            }
        }

        StartCoroutine(PlayGameWait());
    }

    IEnumerator PlayGameWait()//wait time of playing
    {
        yield return new WaitForSeconds(4);
        foreach (GameObject g in MainMenuBtn)
        {
            if (g.gameObject.GetComponent<Button>() != null)
            {
                g.gameObject.GetComponent<Button>().interactable = true;
            }
        }

        // PlayPress must be set before SetActive, because Load.OnEnable reads it right away.
        Loading.GetComponent<Load>().PlayPress = true;
        Loading.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(1);
    }
}
