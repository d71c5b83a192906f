using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Load : MonoBehaviour
{

    public GameObject LevelSelection;//for level selection bar
    public GameObject Loading;//for loading bar to complete
    public bool loading;//conditions
    public bool PlayPress;//button check condtiton

    public GameObject Character;//character
    public GameObject sword;//sword assigned

    void OnEnable()//if started the level selection player bar then wait or if loaded the level (default true)
    {
        // PlayPress is set by MainMenuAnimate before enabling, so a Play press shows level
        // selection; any other enable loads the saved level.
        if (PlayPress)
        {
            StartCoroutine(PlayWait());
            PlayPress = false;
        }
        else
        {
            StartCoroutine(LevelSelectionWait());
        }
    }

    void Update()
    {
    }

    IEnumerator PlayWait()//waits some times then level selection menubar appears
    {
        // Fixed 10 s wait, not tied to real loading progress.
        yield return new WaitForSeconds(10);

        LevelSelection.SetActive(true);//activates a loaded game object from assets
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();//play animation

        if (Character != null && sword != null)//weaopon attached
        {
            Character.GetComponent<Animator>().SetTrigger("Walk");//character behind menu plays walk
            sword.SetActive(false);//weapon disbled
        }
        StartCoroutine(LoadingDestroyWait());
    }

    IEnumerator LoadingDestroyWait()
    {
        yield return new WaitForSeconds(1);

        Loading.SetActive(false);//loading bar disappears wait
    }

    IEnumerator LevelSelectionWait()
    {
        yield return new WaitForSeconds(10);

        int Level = PlayerPrefs.GetInt("Level");//scene loaded 
        // Scene names must match "Level " plus the number, e.g. Level 2 loads "Level 2".
        string LevelCat = "Level " + Level;
        SceneManager.LoadScene(LevelCat);

        // LoadScene takes effect at the end of the frame and unloads this object unless it
        // persists, so this follow-up may never run.
        StartCoroutine(LoadingEndWait());
    }

    IEnumerator LoadingEndWait()
    {
        yield return new WaitForSeconds(3);
        Loading.SetActive(false);//loading endwait
    }
}
