/*
 * Tests GameManager's goal counting and its win and loss screens, and UIController's scene
 * changes. Each test takes a GameManager and UIController from Level and lets one frame pass
 * before acting. It then advances simulated time in steps to pin down when delayed screens open.
 * Counter returns a function that reads how often an event fired, and LastAd gives the latest ad
 * request. The PlayerPrefs keys Level and LevelsComplete hold the level played and the progress
 * saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameManagerTests : SceneTest
{
    [Fact]
    public void LastEnemyWinsTheNewestLevelAndUnlocksTheNext()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        gm.LevelEnemies = 1;
        gm.AllKilledComplete = true;
        PlayerPrefs.SetInt("Level", 1);
        System.Func<int> success = Counter(ui.Level_Success);
        Engine.Run(Engine.FrameTime);

        gm.EnemyIncrement();
        Engine.Run(1);
        gm.EnemyIncrement();// one more enemy after the goals were met
        // The winner screen opens 3 s after the first increment and is still hidden at 2.9 s; the
        // extra enemy does not fire Level_Success again.
        Engine.Run(1.9f);
        Assert.False(ui.Winner.activeSelf);
        Engine.Run(0.1f);
        Assert.True(ui.Winner.GetComponent<EasyTween>().IsOpen);
        Assert.Equal(1, success());
        // Winning level 1 with no saved progress stores LevelsComplete 1 and requests an
        // interstitial.
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsComplete"));
        Assert.Equal("ShowInterstitial 4", LastAd());
        // Two seconds after the win, time is frozen while the winner screen stays open and
        // Level_Success is not repeated.
        Engine.Run(2);
        Assert.Equal(0, Time.timeScale);
        Assert.True(ui.Winner.GetComponent<EasyTween>().IsOpen);
        Assert.Equal(1, success());
    }

    [Fact]
    public void WinningAnOlderLevelAgainUnlocksNothing()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        gm.AllKilledComplete = true;
        PlayerPrefs.SetInt("Level", 1);
        // Saved progress is already past the level played, so the win must leave LevelsComplete at
        // 2.
        PlayerPrefs.SetInt("LevelsComplete", 2);
        Engine.Run(Engine.FrameTime);
        gm.MissionIncrement();
        Engine.Run(3);
        Assert.True(ui.Winner.GetComponent<EasyTween>().IsOpen);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsComplete"));
    }

    [Fact]
    public void GoalsAreCountedShownAndFireTheirTriggers()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        gm.TotalWoods = 3;
        gm.TotalMeat = 1;
        gm.LevelEnemies = 1;
        System.Func<int> interrupt = Counter(gm.Woods_Interrupt), woods = Counter(gm.WoodsCompleted_Trigger);
        System.Func<int> meat = Counter(gm.MeatCompleted_Trigger), enemies = Counter(gm.Enemies_Trigger);
        Engine.Run(Engine.FrameTime);
        Assert.Equal("0/3", gm.WoodCount.text);
        Assert.Equal("0/1", gm.MeatCount.text);

        gm.WoodsIncrement();
        gm.WoodsIncrement();
        // Woods_Interrupt fires 2 s after the second wood (none at 1.9 s), while
        // WoodsCompleted_Trigger waits for all three.
        Engine.Run(1.9f);
        Assert.Equal(0, interrupt());
        Engine.Run(0.1f);
        Assert.Equal(1, interrupt());
        Assert.Equal(0, woods());
        gm.WoodsIncrement();
        gm.MeatIncrement();
        gm.EnemyIncrement();
        gm.BoxesIncrement();
        gm.MissionIncrement();
        Assert.Equal("3/3", gm.WoodCount.text);
        Assert.Equal("1/1", gm.MeatCount.text);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { woods(), meat(), enemies() });
        Assert.Equal(new[] { 1, 1 }, new[] { gm.BoxesDelivered, gm.MissionsCompleted });
        Engine.Run(3);
        Assert.False(ui.Winner.activeSelf);// AllKilledComplete is not set
    }

    [Fact]
    public void PlayerDeathAndTheGameOverCountOpenTheGameOverMenu()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        System.Func<int> gameOver = Counter(ui.GameOverMenu);
        Engine.Run(Engine.FrameTime);
        gm.PlayerDied();
        // PlayerDied opens the game over menu within 2 s and requests an interstitial; 2 s later
        // time is frozen.
        Engine.Run(2);
        Assert.Equal(1, gameOver());
        Assert.Equal("ShowInterstitial 4", LastAd());
        Engine.Run(2);
        Assert.Equal(0, Time.timeScale);

        // Time goes back to 1 because waits stop while timeScale is 0, as the last test shows.
        Time.timeScale = 1;
        gm.GameOverTotal = 2;
        // Two increments reach GameOverTotal 2 but open nothing without AllKilledComplete; once
        // the flag is set, a third increment opens the menu again.
        gm.GameOverIncrement();
        gm.GameOverIncrement();
        Engine.Run(2);
        Assert.Equal(1, gameOver());// AllKilledComplete is not set
        gm.AllKilledComplete = true;
        gm.GameOverIncrement();
        Engine.Run(2);
        Assert.Equal(2, gameOver());
    }

    [Fact]
    public void ContinueOpensLevelSelectionInTheMainMenuWithTheRatePrompt()
    {
        UIController ui;
        Level(out ui);
        PlayerPrefs.SetInt("Level", 3);
        Time.timeScale = 0;
        ui.Continue();
        Engine.Run(Engine.FrameTime);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // With Level 3 saved, the main menu scene's first frame hides the main menu and loading
        // screen, opens level selection and shows the rate prompt.
        ui = Make<UIController>("UIController");
        ui.MainMenu = Make<MainMenuAnimate>("MainMenu").gameObject;
        ui.Loading = new GameObject("Loading");
        ui.LevelSelection = Make<EasyTween>("LevelSelection", false).gameObject;
        ui.RateUsPopUp = new GameObject("RateUs");
        ui.RateUsPopUp.SetActive(false);
        Engine.Run(Engine.FrameTime);
        Assert.False(ui.MainMenu.activeSelf || ui.Loading.activeSelf);
        Assert.True(ui.LevelSelection.GetComponent<EasyTween>().IsOpen);
        Assert.True(ui.RateUsPopUp.activeSelf);

        // Console output is captured so the two store links can be checked.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        ui.RateUs();
        ui.MoreBtn();
        System.Console.SetOut(console);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(ui.RateUsPopUp.activeSelf);
        Assert.Contains("store/apps/details?id=", output.ToString());
        Assert.Contains("store/apps/dev?id=", output.ToString());
    }

    [Fact]
    public void StoppedTimeHoldsTheWaitsUntilRetryOrMainMenuSceneRestoreIt()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        System.Func<int> gameOver = Counter(ui.GameOverMenu);
        Engine.Run(Engine.FrameTime);
        // The game is paused first, so the death's delayed game over menu never opens within 3 s.
        ui.PausePlayer();
        gm.PlayerDied();
        Engine.Run(3);
        Assert.Equal(0, gameOver());

        // Retry reloads the scene 1 s later; gm compares equal to null once the reload destroys
        // its object, through Unity's overloaded ==.
        ui.Retry();
        Engine.Run(0.9f);
        Assert.False(gm == null);
        Engine.Run(0.1f);
        Assert.True(gm == null);// the scene was loaded again
        Assert.Equal("Test", SceneManager.GetActiveScene().name);

        ui = Make<UIController>("UIController");
        // MainMenuScene loads the main menu 2 s later, even from frozen time.
        Time.timeScale = 0;
        ui.MainMenuScene();
        Engine.Run(1.9f);
        Assert.Equal("Test", SceneManager.GetActiveScene().name);
        Engine.Run(0.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
