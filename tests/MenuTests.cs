/*
 * Builds the main menu, loading screen and level-selection UI from bare objects wired by hand,
 * then advances Engine time in fixed steps and asserts what is open, active or interactable at
 * each step. The LevelSelection helper builds three level buttons, of which only the first starts
 * interactable, plus the objects UIController needs to describe, start or reward a level; two
 * tests share it. Assertions read PlayerPrefs keys and the whole ConsoliAds.Instance.Asked list,
 * so they rely on SceneTest clearing both before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void PlayGoesThroughLoadingToLevelSelectionAndBackReturnsToTheMenu()
    {
        UIController ui = Make<UIController>("UIController");
        MainMenuAnimate menu = Make<MainMenuAnimate>("MainMenu");
        Button play = Make<Button>("PlayBtn");
        play.gameObject.AddComponent<EasyTween>();
        menu.MainMenuBtn = new GameObject[] { play.gameObject };
        // Loading starts inactive so its fields are wired before it runs; the menu is later
        // expected to activate it.
        Load load = Make<Load>("Loading", false);
        LoadTimer timer = load.gameObject.AddComponent<LoadTimer>();
        timer.Bar = load.gameObject.AddComponent<Slider>();
        timer.Timer = load.gameObject.AddComponent<Text>();
        load.Character = Make<Animator>("Character").gameObject;
        load.sword = new GameObject("Sword");
        ui.MainMenu = menu.gameObject;
        // Menu and loader point at one loading object, so each acts on the same GameObject.
        menu.Loading = load.Loading = load.gameObject;
        // One LevelSelection object is shared by menu, loader and UIController; its EasyTween is
        // kept as selection to check whether it is open.
        menu.LevelSelection = load.LevelSelection = ui.LevelSelection = Make<EasyTween>("LevelSelection", false).gameObject;
        EasyTween selection = ui.LevelSelection.GetComponent<EasyTween>();
        // One frame lets the components' first-frame setup run; only then is the play button's
        // tween expected open.
        Engine.Run(Engine.FrameTime);
        Assert.True(play.GetComponent<EasyTween>().IsOpen);

        menu.PlayGame();
        Assert.False(play.GetComponent<EasyTween>().IsOpen);
        Assert.False(play.interactable);
        // The play button stays disabled for up to four seconds, and by then the loading screen is
        // active.
        Engine.Run(4);
        Assert.True(play.interactable);
        Assert.True(load.gameObject.activeSelf);
        Assert.Equal("ShowInterstitial 1", LastAd());
        // A bar value of 0.37 is expected to appear as the text "37" after one frame.
        timer.Bar.value = 0.37f;
        Engine.Run(Engine.FrameTime);
        Assert.Equal("37", timer.Timer.text);
        // Ten seconds later the selection is open, the character walks and the sword is hidden,
        // while loading stays up for one more second.
        Engine.Run(10);
        Assert.True(selection.IsOpen);
        Assert.True(load.Character.GetComponent<Animator>().GetBool("Walk"));
        Assert.False(load.sword.activeSelf);
        Assert.True(load.gameObject.activeSelf);
        Engine.Run(1);
        Assert.False(load.gameObject.activeSelf);

        // Back closes the selection and hides the menu at once; the menu comes back within two
        // seconds with its play tween open.
        ui.Back();
        Assert.False(selection.IsOpen);
        Assert.False(menu.gameObject.activeSelf);
        Engine.Run(2);
        Assert.True(menu.gameObject.activeSelf);
        Assert.True(play.GetComponent<EasyTween>().IsOpen);

        // UIController's PlayGame is expected to switch from menu to selection within one second.
        ui.PlayGame();
        Engine.Run(1);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(selection.gameObject.activeSelf);
    }

    /// <summary>
    /// Level 1 is the only clickable button at first; LevelCompletion holds buttons 2 and 3, which
    /// the tests expect the LevelsComplete pref to unlock. ui.LevelSelection and
    /// ui.LevelSelectionAnimate are the same object.
    /// </summary>
    UIController LevelSelection(out Button[] buttons)
    {
        LevelSelectionAnimate selection = Make<LevelSelectionAnimate>("LevelSelection");
        selection.gameObject.AddComponent<EasyTween>().OpenCloseObjectAnimation();
        buttons = new Button[] { Make<Button>("Level 1"), Make<Button>("Level 2"), Make<Button>("Level 3") };
        selection.LevelSelectionBtn = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i].interactable = i == 0;
            selection.LevelSelectionBtn[i] = buttons[i].gameObject;
            buttons[i].gameObject.AddComponent<EasyTween>();
        }
        selection.LevelCompletion = new GameObject[] { buttons[1].gameObject, buttons[2].gameObject };
        UIController ui = Make<UIController>("UIController");
        ui.LevelSelection = ui.LevelSelectionAnimate = selection.gameObject;
        Load load = Make<Load>("Loading", false);
        ui.Loading = load.Loading = load.gameObject;
        load.LevelSelection = selection.gameObject;
        ui.DescriptionText = Make<Text>("Description");
        // LevelSelected(2) is expected to show "Chop", the second entry, so level numbers count
        // from 1 against this array.
        ui.LevelDescription = new string[] { "Hunt", "Chop", "Drive" };
        ui.Selection = Make<Button>("PlaySelected");
        ui.WatchVideo = new GameObject("WatchVideo");
        return ui;
    }

    [Fact]
    public void PickedLevelLoadsItsSceneAfterTheLoadingWait()
    {
        // With LevelsComplete at 1 the play-selected button stays disabled; raising the value to 2
        // is expected to unlock button 2, but not 3, within one frame.
        PlayerPrefs.SetInt("LevelsComplete", 1);
        Button[] buttons;
        UIController ui = LevelSelection(out buttons);
        Engine.Run(Engine.FrameTime);
        Assert.False(ui.Selection.interactable);
        PlayerPrefs.SetInt("LevelsComplete", 2);
        Engine.Run(Engine.FrameTime);
        Assert.True(buttons[1].interactable);
        Assert.False(buttons[2].interactable);
        // Button 3's tween is expected open after this call even though that button is still
        // locked.
        ui.LevelSelection.GetComponent<LevelSelectionAnimate>().LevelSelectionAnimation();
        Assert.True(buttons[2].GetComponent<EasyTween>().IsOpen);

        // Picking level 2 stores it under "Level", shows its description and enables the
        // play-selected button.
        ui.LevelSelected(2);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Chop", ui.DescriptionText.text);
        Assert.True(ui.Selection.interactable);
        // The ad requests must match in order. The selection tween closes at once, the panel gives
        // way to loading within two seconds, and ten seconds later the active scene is "Level 2".
        ui.PlayLevelSelected();
        Assert.Equal(new[] { "HideBanner", "ShowInterstitial 2" }, ConsoliAds.Instance.Asked);
        Assert.False(ui.LevelSelection.GetComponent<EasyTween>().IsOpen);
        Engine.Run(2);
        Assert.False(ui.LevelSelection.activeSelf);
        Assert.True(ui.Loading.activeSelf);
        Engine.Run(10);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RewardedVideoTakesTheLoadingPathWithoutTheInterstitial()
    {
        Button[] buttons;
        UIController ui = LevelSelection(out buttons);
        Engine.Run(Engine.FrameTime);
        // Both reward calls are made directly in sequence. The expected list has no interstitial,
        // and WatchVideo is expected hidden before loading appears.
        ui.RewardedVideoWatch();
        ui.OnRewardedComplete();
        Assert.Equal(new[] { "ShowRewardedVideo 5", "HideBanner" }, ConsoliAds.Instance.Asked);
        Assert.False(ui.WatchVideo.activeSelf);
        Engine.Run(2);
        Assert.True(ui.Loading.activeSelf);
    }
}
