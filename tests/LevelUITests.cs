/*
 * Tests UIController's objective and tutorial flow, CameraAnimation's timed events and the
 * in-level controls. Helpers assemble just the widgets each flow touches. These are a WriteMyText
 * typer with its Text and OK button, an intro with one objective line and two gameplay buttons,
 * and a control panel with bow, axe and switch buttons and a code display. Each test advances
 * simulated time to check when text is typed, screens open and buttons unlock, and counts events
 * with Counter.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelUITests : SceneTest
{
    /// <summary>
    /// The OK button is handed to the typer, which the tests show hidden while typing and
    /// interactable once the line is done.
    /// </summary>
    static WriteMyText Writer(string name, Button ok)
    {
        WriteMyText writer = Make<WriteMyText>(name);
        writer.gameObject.AddComponent<Text>();
        writer.OkBtn = ok.gameObject;
        return writer;
    }

    UIController Intro()
    {
        UIController ui = Make<UIController>("UIController");
        ui.Objective = Make<EasyTween>("Objective", false).gameObject;
        ui.Texting = Writer("Texting", Make<Button>("ObjectiveOK", false)).gameObject;
        ui.Conversation = new string[] { "Go" };
        ui.GamePlayBtn = new GameObject[] { Make<TweenScale>("Bow", false).gameObject, Make<TweenScale>("Jump", false).gameObject };
        ui.PlayerUI = new GameObject("PlayerUI");
        ui.PlayerUI.SetActive(false);
        return ui;
    }

    [Fact]
    public void ObjectiveIsTypedThenTheTutorialWalksThroughEachButton()
    {
        UIController ui = Intro();
        ui.OkayButton = Make<Button>("OK");
        ui.TextEditorPlayer = Writer("TextEditorPlayer", ui.OkayButton).gameObject;
        ui.ConversationPlayer = new string[] { "Shoot", "Jump" };
        ui.PlayerTutorial = new GameObject("PlayerTutorial");
        ui.SummaryPointsBar = new GameObject("SummaryPointsBar");
        ui.Timer = new GameObject("Timer");
        ui.SummaryPointsBar.SetActive(false);
        ui.Timer.SetActive(false);
        System.Func<int> complete = Counter(ui.ObjectiveComplete_Trigger);
        Engine.Run(Engine.FrameTime);
        Assert.True(ui.Objective.GetComponent<EasyTween>().IsOpen);
        // Typing waits about 1 s: at 1.02 s only G is shown with OK hidden, and 0.1 s later the
        // whole line is done and OK is interactable.
        Engine.Run(1.02f);
        Assert.Equal("G", ui.Texting.GetComponent<Text>().text);
        Assert.False(ui.Texting.GetComponent<WriteMyText>().OkBtn.activeSelf);
        Engine.Run(0.1f);
        Assert.Equal("Go", ui.Texting.GetComponent<Text>().text);
        Assert.True(ui.Texting.GetComponent<WriteMyText>().OkBtn.GetComponent<Button>().interactable);

        // Confirming the objective shows the player UI and tutorial with only the first gameplay
        // button.
        ui.ObjectiveOkay();
        Assert.False(ui.Objective.activeSelf);
        Assert.True(ui.PlayerUI.activeSelf && ui.PlayerTutorial.activeSelf && ui.GamePlayBtn[0].activeSelf);
        Assert.False(ui.GamePlayBtn[1].activeSelf);
        Engine.Run(0.4f);
        Assert.Equal("Shoot", ui.TextEditorPlayer.GetComponent<Text>().text);
        // Each PlayerOkay moves the tutorial to the next button and locks OK until the next line,
        // Jump, is typed within 0.3 s.
        ui.PlayerOkay();
        Assert.False(ui.GamePlayBtn[0].activeSelf);
        Assert.True(ui.GamePlayBtn[1].activeSelf);
        Assert.False(ui.OkayButton.interactable);
        Engine.Run(0.3f);
        Assert.Equal("Jump", ui.TextEditorPlayer.GetComponent<Text>().text);
        Assert.True(ui.OkayButton.interactable);
        // After the last line every gameplay button, the points bar and the timer appear, the
        // tutorial hides and ObjectiveComplete fires once.
        ui.PlayerOkay();
        Assert.True(ui.GamePlayBtn[0].activeSelf && ui.GamePlayBtn[1].activeSelf && ui.SummaryPointsBar.activeSelf && ui.Timer.activeSelf);
        Assert.False(ui.PlayerTutorial.activeSelf);
        Assert.Equal(1, complete());
    }

    [Fact]
    public void WithLoadingImageTheObjectiveWaitsAndWithoutTutorialTheMissionStarts()
    {
        UIController ui = Intro();
        ui.LoadingImage = Make<EasyTween>("LoadingImage");
        // A LoadingImage delays the objective about 3 s (hidden at 2.9 s, open at 3.1 s); without
        // the tutorial, confirming shows all buttons with TweenScale off and starts the mission.
        ui.GetPlayerTutorial = false;
        System.Func<int> mission = Counter(ui.Start_mission);
        Engine.Run(2.9f);
        Assert.False(ui.Objective.activeSelf);
        Engine.Run(0.2f);
        Assert.True(ui.Objective.GetComponent<EasyTween>().IsOpen);

        ui.ObjectiveOkay();
        foreach (GameObject button in ui.GamePlayBtn)
        {
            Assert.True(button.activeSelf);
            Assert.False(button.GetComponent<TweenScale>().enabled);
        }
        Assert.Equal(1, mission());
    }

    [Fact]
    public void CameraAnimationFiresItsEventsAndShowsLoadingForOneSecond()
    {
        CameraAnimation cam = Make<CameraAnimation>("Camera");
        cam.Loading = Make<EasyTween>("Loading", false);
        // With TimerToCam 2, Begin fires on the first frame and Between within 1 s, then Loading
        // opens by 3 s and closes along with Finish 1 s after.
        cam.TimerToCam = 2;
        System.Func<int> begin = Counter(cam.GameBegin_Trigger), between = Counter(cam.GameBetween_Trigger), finish = Counter(cam.GameFinish_Trigger);
        Engine.Run(Engine.FrameTime);
        Assert.Equal(1, begin());
        Engine.Run(1);
        Assert.Equal(1, between());
        Engine.Run(2);
        Assert.True(cam.Loading.IsOpen);
        Engine.Run(1);
        Assert.False(cam.Loading.IsOpen);
        Assert.Equal(1, finish());
    }

    UIController Controls()
    {
        UIController ui = Make<UIController>("UIController");
        ui.BowBtn = Make<Button>("Bow");
        ui.AxeBtn = Make<Button>("Axe", false);
        ui.SwitchBtn = Make<Button>("Switch");
        // The switch button carries an Image so its raycastTarget can be locked along with
        // interactable.
        ui.SwitchBtn.gameObject.AddComponent<Image>();
        ui.CodeText = Make<Text>("Code");
        return ui;
    }

    [Fact]
    public void ControlsSwitchWeaponsPauseAndFireTheirEvents()
    {
        UIController ui = Controls();
        ui.Texts = new GameObject[] { new GameObject("Hint") };
        Engine.Run(Engine.FrameTime);
        // Switching shows the other weapon button and locks the switch button for 1 s.
        ui.SwitchWeapon();
        Assert.True(ui.AxeBtn.gameObject.activeSelf);
        Assert.False(ui.BowBtn.gameObject.activeSelf);
        Assert.False(ui.SwitchBtn.interactable || ui.SwitchBtn.GetComponent<Image>().raycastTarget);
        Engine.Run(1);
        Assert.True(ui.SwitchBtn.interactable && ui.SwitchBtn.GetComponent<Image>().raycastTarget);
        ui.SwitchWeapon();
        Assert.True(ui.BowBtn.gameObject.activeSelf);

        System.Func<int> pause = Counter(ui.PausePlayer_Events), resume = Counter(ui.ResumePlayer_Events);
        // Pausing freezes time and requests an interstitial; resuming restores timeScale 1.
        ui.PausePlayer();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("ShowInterstitial 3", LastAd());
        ui.ResumingPlayer();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { 1, 1 }, new[] { pause(), resume() });

        System.Func<int> correct = Counter(ui.CodeCorrect);
        // The four digits 2, 3, 5, 1 fill the display and fire CodeCorrect once.
        foreach (string digit in new[] { "2", "3", "5", "1" })
        {
            ui.UnlockCode(digit);
        }
        Assert.Equal("2351", ui.CodeText.text);
        Assert.Equal(1, correct());

        System.Func<int> paper = Counter(ui.Paper_Trigger), okay = Counter(ui.Trigger_Events), notNow = Counter(ui.NotNow_Trigger), gameOver = Counter(ui.GameOverMenu);
        // Each of these calls fires its own event once; after them the Texts hint is hidden, and
        // GameOverScreen freezes time.
        ui.ClosePaper();
        ui.Okay();
        ui.NotNow();
        Assert.False(ui.Texts[0].activeSelf);
        ui.GameOverScreen();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { paper(), okay(), notNow(), gameOver() });
    }

    [Fact]
    public void WrongCodeClearsTheEntryAndTheNextDigitsStartAfresh()
    {
        UIController ui = Controls();
        System.Func<int> wrong = Counter(ui.CodeWrong), correct = Counter(ui.CodeCorrect);
        // The wrong entry 1234 fires CodeWrong and clears the display, so 2, 3, 5 show as 235 and
        // a final 1 completes the correct code.
        foreach (string digit in new[] { "1", "2", "3", "4", "2", "3", "5" })
        {
            ui.UnlockCode(digit);
        }
        Assert.Equal(1, wrong());
        Assert.Equal("235", ui.CodeText.text);
        ui.UnlockCode("1");
        Assert.Equal(1, correct());
    }
}
