/*
 * Plays the game in a fixed order: main menu, loading screen, level selection, level 1, then the
 * menu again after Continue, printing a line through Show after each step. A scene load only takes
 * effect when Engine.Run next ends a frame, and that ending destroys every root object that is not
 * kept. So each scene's objects are built after that Run, and the static fields are repointed at
 * the new build. Show also lists the ad requests made since the previous Show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the game's main path on the engine stand-in. It does the host's part only: builds each
/// scene's objects and wires them as the Inspector would, plays frames, and delivers the player's
/// presses (as calls of the handlers the buttons call) and the arrows' hits (as trigger messages).
/// </summary>
class Program
{
    static UIController ui;
    static MainMenuAnimate menu;
    static LoadTimer loadTimer;
    static Button[] levelButtons;
    /// <summary>
    /// How many ConsoliAds.Asked entries Show has printed so far, so that each Show lists only the
    /// requests made since the one before.
    /// </summary>
    static int adsShown;

    static void Main()
    {
        // LoadScene only records the name. Run ends a frame before playing any, so the switch to
        // MainMenu and its destruction of root objects happen before BuildMainMenu. Run(FrameTime)
        // plays ceil(1 - 0.001) = 1 frame.
        SceneManager.LoadScene("MainMenu");
        Engine.Run(Engine.FrameTime);
        BuildMainMenu();
        // Plays ceil(0.1 / 0.02 - 0.001) = 5 frames; the first calls Start on each live script not
        // yet started, such as those just built.
        Engine.Run(0.1f);
        Show("Main menu: Play button open " + menu.MainMenuBtn[0].GetComponent<EasyTween>().IsOpen);

        menu.PlayGame();
        Engine.Run(4);
        loadTimer.Bar.value = 0.37f;// the loading bar's animation
        Engine.Run(0.1f);
        Show("Play: loading screen shown " + ui.Loading.activeSelf + ", at " + loadTimer.Timer.text + "%");
        Engine.Run(11);
        Show("Level selection open " + ui.LevelSelection.GetComponent<EasyTween>().IsOpen + ", loading shown " + ui.Loading.activeSelf + ", " + Unlocked());

        ui.LevelSelected(1);
        Show("Level 1 picked: " + ui.DescriptionText.text + " (Play interactable " + ui.Selection.interactable + ")");
        ui.PlayLevelSelected();
        // 12.1 s is 605 frames; with Time.timeScale below 1 they cover less game time.
        Engine.Run(12.1f);
        Show("Loaded");

        GameManager gm;
        AnimalHealth[] animals = BuildLevel(out gm);
        Engine.Run(3.5f);
        Show("Objective: " + ui.Texting.GetComponent<Text>().text + " (OK interactable " + ui.OkayButton.interactable + ")");

        // An inactive object with only a BoxCollider; Instantiate copies activeSelf, so each arrow
        // made from it is inactive too and is named Arrow(Clone).
        GameObject arrowPrefab = Make<BoxCollider>("Arrow", false).gameObject;
        foreach (AnimalHealth animal in animals)
        {
            for (int shot = 0; shot < 2; shot++)
            {
                GameObject arrow = Object.Instantiate(arrowPrefab, animal.transform.position, Quaternion.identity);
                // Stands in for physics: calls OnTriggerEnter with the arrow's BoxCollider on each
                // script of the deer's object, and does nothing if the deer is inactive.
                animal.gameObject.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>());
                Engine.Run(0.1f);
                Show(arrow.name + " hits " + animal.gameObject.name + ": hp " + animal.hp + ", dead " + animal.GetComponent<Animator>().GetBool("Death") + ", enemies defeated " + gm.EnemyDefeated + "/" + gm.LevelEnemies);
            }
        }
        // 250 frames; if the scripts set Time.timeScale to 0, these frames skip FixedUpdate and a
        // WaitForSeconds never runs out.
        Engine.Run(5);
        Show("Winner open " + ui.Winner.GetComponent<EasyTween>().IsOpen + ", LevelsComplete " + PlayerPrefs.GetInt("LevelsComplete") + ", time scale " + Time.timeScale);

        ui.Continue();
        // Ends the frame first, so a scene load that Continue requested takes effect before the
        // menu is rebuilt.
        Engine.Run(Engine.FrameTime);
        BuildMainMenu();
        Engine.Run(0.1f);
        Show("Continue: level selection open " + ui.LevelSelection.GetComponent<EasyTween>().IsOpen + ", main menu shown " + ui.MainMenu.activeSelf + ", rate prompt shown " + ui.RateUsPopUp.activeSelf + ", " + Unlocked());
    }

    /// <summary>
    /// With adsShown 2 and 3 requests asked, GetRange(2, 1) prints only the third; when nothing new
    /// was asked the list is empty.
    /// </summary>
    static void Show(string what)
    {
        System.Collections.Generic.List<string> asked = ConsoliAds.Instance.Asked;
        System.Console.WriteLine("[" + SceneManager.GetActiveScene().name + "] " + what + " | ads asked: " + string.Join(", ", asked.GetRange(adsShown, asked.Count - adsShown)));
        adsShown = asked.Count;
    }

    /// <summary>
    /// Builds a line like "level buttons interactable: 1=True 2=False", one entry per button in
    /// level order.
    /// </summary>
    static string Unlocked()
    {
        string unlocked = "level buttons interactable:";
        for (int i = 0; i < levelButtons.Length; i++)
        {
            unlocked += " " + (i + 1) + "=" + levelButtons[i].interactable;
        }
        return unlocked;
    }

    // An object holding T; objects whose scripts act in Awake or OnEnable are wired while inactive.
    static T Make<T>(string name, bool active = true) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        // Deactivated before the component is added, since AddComponent on an active object calls
        // the script's Awake and OnEnable at once, before the caller can set its fields.
        g.SetActive(active);
        return g.AddComponent<T>();
    }

    static void BuildMainMenu()
    {
        ui = Make<UIController>("UIController");
        menu = Make<MainMenuAnimate>("MainMenu");
        Load load = Make<Load>("Loading", false);
        loadTimer = load.gameObject.AddComponent<LoadTimer>();
        loadTimer.Bar = load.gameObject.AddComponent<Slider>();
        loadTimer.Timer = load.gameObject.AddComponent<Text>();
        LevelSelectionAnimate selection = Make<LevelSelectionAnimate>("LevelSelection", false);
        selection.gameObject.AddComponent<EasyTween>();
        levelButtons = new Button[] { Make<Button>("Level 1"), Make<Button>("Level 2") };
        levelButtons[1].interactable = false;
        selection.LevelCompletion = new GameObject[] { levelButtons[1].gameObject };// level 1 is always open

        GameObject playButton = Make<EasyTween>("PlayBtn").gameObject;
        playButton.AddComponent<Button>();
        menu.MainMenuBtn = new GameObject[] { playButton };
        menu.LevelSelection = load.LevelSelection = ui.LevelSelection = ui.LevelSelectionAnimate = selection.gameObject;
        menu.Loading = load.Loading = ui.Loading = load.gameObject;
        ui.MainMenu = menu.gameObject;
        ui.DescriptionText = Make<Text>("Description");
        ui.LevelDescription = new string[] { "Hunt the two deer in the forest.", "Chop the woods." };
        ui.Selection = Make<Button>("PlaySelected");
        ui.RateUsPopUp = Make<Button>("RateUs", false).gameObject;
    }

    static AnimalHealth[] BuildLevel(out GameManager gm)
    {
        ui = Make<UIController>("UIController");
        ui.Winner = Make<EasyTween>("Winner", false).gameObject;
        ui.Objective = Make<EasyTween>("Objective", false).gameObject;
        WriteMyText writer = Make<WriteMyText>("Texting");
        ui.Texting = writer.gameObject;
        ui.Texting.AddComponent<Text>();
        ui.OkayButton = Make<Button>("OK", false);
        ui.OkayButton.interactable = false;
        writer.OkBtn = ui.OkayButton.gameObject;
        ui.Conversation = new string[] { "Two deer roam the forest. Hunt them both." };

        gm = Make<GameManager>("GameManager");
        gm.LevelEnemies = 2;
        gm.AllKilledComplete = true;
        gm.WoodCount = Make<Text>("WoodCount");
        gm.MeatCount = Make<Text>("MeatCount");

        GameObject blood = new GameObject("Blood");
        blood.SetActive(false);
        AnimalHealth[] animals = new AnimalHealth[2];
        for (int i = 0; i < animals.Length; i++)
        {
            // Made active, so AnimalHealth's Awake and OnEnable run before the Animator,
            // AudioSource, colliders and Blood below are attached; its Start runs only in the next
            // Run.
            AnimalHealth animal = animals[i] = Make<AnimalHealth>("Deer " + (i + 1));
            animal.gameObject.AddComponent<Animator>();
            animal.gameObject.AddComponent<AudioSource>();
            animal.Head = Make<BoxCollider>("Head").gameObject;
            animal.AnimalCollider = Make<BoxCollider>("AnimalCollider").gameObject;
            // Both colliders become children of the deer; the parent setter keeps their world
            // position.
            animal.Head.transform.parent = animal.AnimalCollider.transform.parent = animal.transform;
            animal.BloodPNG = blood;
            // Each invoke of this deer's ThisKilled calls gm.EnemyIncrement.
            animal.ThisKilled.AddListener(gm.EnemyIncrement);
        }
        return animals;
    }
}
