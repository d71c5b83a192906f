using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene with time running, no saved values and no ads asked, and
/// builds its objects as the Inspector would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        ConsoliAds.Instance.Asked.Clear();
        SceneManager.LoadScene("Test");
        Engine.Run(Engine.FrameTime);
    }

    // An object holding T. Scripts that act in Awake or OnEnable are made inactive, wired, then activated.
    protected static T Make<T>(string name, bool active = true) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        return g.AddComponent<T>();
    }

    // A collider that the host delivers in trigger messages.
    protected static Collider Body(string name, string tag)
    {
        Collider body = Make<BoxCollider>(name);
        body.tag = tag;
        return body;
    }

    protected static GameObject Child(Component parent, string name)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        return g;
    }

    // Counts the times an event fires.
    protected static System.Func<int> Counter(UnityEngine.Events.UnityEvent e)
    {
        int fired = 0;
        e.AddListener(() => fired++);
        return () => fired;
    }

    protected static string LastAd()
    {
        return ConsoliAds.Instance.Asked[ConsoliAds.Instance.Asked.Count - 1];
    }

    // The level's GameManager with its counter texts, and the UIController it finds by name.
    protected static GameManager Level(out UIController ui)
    {
        ui = Make<UIController>("UIController");
        ui.Winner = Make<EasyTween>("Winner", false).gameObject;
        GameManager gm = Make<GameManager>("GameManager");
        gm.WoodCount = Make<Text>("WoodCount");
        gm.MeatCount = Make<Text>("MeatCount");
        return gm;
    }
}
