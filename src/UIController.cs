/*
 * Runs the menu and in-game UI: main menu, level selection, loading, objective and tutorial
 * panels, pause and game-over, the rating prompt, weapon switching and a four-digit code pad.
 * Inspector-wired TriggerEvents let scene objects react to these buttons. The methods toggle
 * panels, set Time.timeScale and start short coroutines that delay panel swaps while EasyTween
 * animations play. Static BackFromGame is set by Continue as it loads MainMenu, and FixedUpdate
 * reads it to open level selection. Static count is the tutorial step shared by ObjectiveOkay and
 * PlayerOkay, and PlayerPrefs "Level" and "RateUs" hold the chosen level and whether rating was
 * done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Parameterless UnityEvent subclass marked Serializable so each event field and its listeners
    /// can be set in the Inspector.
    /// </summary>
    [System.Serializable]
    public class TriggerEvents : UnityEvent { }
    [Header("************Trigger Events**********")]
    public TriggerEvents Next_Mission;
    public TriggerEvents ObjectiveComplete_Trigger;
    public TriggerEvents NotNow_Trigger;
    public TriggerEvents Paper_Trigger;
    public TriggerEvents Start_mission;
    public TriggerEvents GameOverMenu;
    public TriggerEvents Trigger_Events;
    public TriggerEvents PausePlayer_Events;
    public TriggerEvents ResumePlayer_Events;
    public TriggerEvents Level_Success;

    public GameObject MainMenu;
    public GameObject Loading;
    public GameObject LevelSelection;
    public GameObject Winner;
    public GameObject Objective;
    public GameObject GameOver;
    public GameObject LevelSelectionAnimate;
    public bool UIOption = true;    //Enable the UI,or disable it
    public bool GetPlayerTutorial = true;
    public GameObject Timer;
    public PlayerWeapons Wp;
    public GameObject PlayerTutorial;
    public GameObject PlayerUI;
    public GameObject TextEditorPlayer;
    public string[] ConversationPlayer;
    public Text DescriptionText;
    public string[] LevelDescription;
    public Button Selection;
    /// <summary>
    /// Static so it outlives the scene load started by Continue; the UIController in the loaded
    /// MainMenu scene reads it in FixedUpdate.
    /// </summary>
    static public bool BackFromGame = false;
    public GameObject[] GamePlayBtn;
    public EasyTween LoadingImage;
    public GameObject SummaryPointsBar;
    /// <summary>
    /// Static tutorial step index into GamePlayBtn and ConversationPlayer; Start, LoadingWaitImage
    /// and ObjectiveOkay reset it to 0 and PlayerOkay advances it.
    /// </summary>
    static int count=0;
    public GameObject Pause;
    public GameObject MiniMap;
    public Button OkayButton;
    public Button AxeBtn;
    public Button BowBtn;
    public Button SwitchBtn;
    public bool bowactve=true;
    public GameObject RateUsPopUp;
    public GameObject WatchVideo;
    public GameObject ThirdPersonChar;
    /// <summary>
    /// Armed on return to the menu after an odd level and cleared as soon as the rating popup is
    /// shown.
    /// </summary>
    private bool RateOption;
    
    public GameObject[] Texts;
    public Text CodeText;
    /// <summary>
    /// Digits typed on the code pad so far; UnlockCode appends to it and clears it on a wrong code.
    /// </summary>
    string CodeEntered = string.Empty;
    public GameObject Texting;
    public string[] Conversation;

    void FixedUpdate()
    {
        // Runs only once per return from gameplay because the flag is cleared inside: the main
        // menu and loading panels are hidden and level selection is opened.
        if (BackFromGame)
        {
            MainMenu.SetActive(false);
            Loading.SetActive(false);
            LevelSelection.SetActive(true);
            LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            BackFromGame = false;
            MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();

            // Odd level numbers arm the rating prompt: Level 3 gives 3 % 2 == 1, Level 4 does not.
            if (PlayerPrefs.GetInt("Level") % 2 == 1)
            {
                RateOption = true;
            }
        }
        // RateUs() stores 1 under "RateUs", so once the player has rated, the popup never opens
        // again.
        if(RateOption && PlayerPrefs.GetInt("RateUs")==0)
        {
            RateOption = false;            
            RateUsPopUp.SetActive(true);
        }
    }
    public void GameOverScreen()
    {
        // Gameplay is frozen before the listeners build the game-over menu; Continue, Retry and
        // MainMenuScene set the scale back to 1.
        Time.timeScale = 0;
        GameOverMenu.Invoke();        
    }
    public void NotNow()
    {
        foreach(GameObject g in Texts)
        {
            g.SetActive(false);
        }
        NotNow_Trigger.Invoke();
    }
    public void PlayGame()
    {       
        StartCoroutine(PlayGameWaiting());
    }
    IEnumerator PlayGameWaiting()
    {
        yield return new WaitForSeconds(1.0f);       
        MainMenu.SetActive(false);
        LevelSelection.SetActive(true);
    }
    public void Continue()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        // LoadScene does not switch scenes at once, and this static flag tells the reloaded menu
        // to open level selection.
        BackFromGame = true;
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
        PlayerPrefs.SetInt("RateUs", 1);
        RateUsPopUp.SetActive(false);
    }
    public void MoreBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000&hl=en");
    }
    public void MainMenuScene()
    {
        // Time scale is restored first because WaitForSeconds counts scaled time; at 0 the
        // two-second wait in MainMenuWait would never end.
        Time.timeScale = 1;
        StartCoroutine(MainMenuWait());
    }
    IEnumerator MainMenuWait()
    {
        yield return new WaitForSeconds(2.0f);       
        SceneManager.LoadScene("MainMenu");
    }
    public void Back()
    {
        MainMenu.SetActive(false);
        // Level selection tweens while the main menu is hidden; BackWait brings the menu back and
        // replays its animation two seconds later.
        LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(BackWait());
    }
    IEnumerator BackWait()
    {
        yield return new WaitForSeconds(2.0f);
        MainMenu.SetActive(true);
        MainMenu.GetComponent<MainMenuAnimate>().Starter = false;
        MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();        
    }
    public void PausePlayer()
    {
        // Pausing freezes time, lets listeners show the pause UI and requests an interstitial from
        // the ads singleton; ResumingPlayer restores the scale.
        Time.timeScale = 0;
        PausePlayer_Events.Invoke();
        ConsoliAds.Instance.ShowInterstitial(3);
    }
    public void ClosePaper()
    {
        Paper_Trigger.Invoke();
    }


    /// <summary>
    /// Each code-pad button passes its digit, and the display always shows the full entry so far.
    /// </summary>
    public void UnlockCode(string number)
    {
        CodeEntered += number;
        CodeText.text = string.Empty + CodeEntered;

        // Checked only at exactly four characters. "1234" clears the entry and display before
        // CodeWrong fires; "2351" fires CodeCorrect and keeps the text, so later digits push the
        // length past four and no branch runs again.
        if (CodeEntered.Length == 4)
        {
            if (CodeEntered == "2351")
            {
                CodeCorrect.Invoke();

            }
            else
            {
                CodeEntered = string.Empty;
                CodeText.text = string.Empty;
                CodeWrong.Invoke();
            }
        }
    }

    public void ResumingPlayer()
    {
        Time.timeScale = 1;
        ResumePlayer_Events.Invoke();
    }
    public void Okay()
    {
        Trigger_Events.Invoke();
    }
    public TriggerEvents CodeCorrect;
    public TriggerEvents CodeWrong;
    public void Retry()
    {
        // Time scale is restored before the wait for the same reason as in MainMenuScene.
        Time.timeScale = 1;
        StartCoroutine(RetryWait());
    }
    IEnumerator RetryWait()
    {
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// item is 1-based: item 1 stores Level 1 and shows LevelDescription[0]. Start disables the
    /// play button, and it becomes usable only after a level is picked.
    /// </summary>
    public void LevelSelected(int item)
    {
        PlayerPrefs.SetInt("Level",item);
        DescriptionText.text = LevelDescription[item - 1];
        Selection.interactable = true;
    }

    /// <summary>
    /// Hides the banner and requests an interstitial, then closes level selection; Loader swaps to
    /// the loading panel two seconds later.
    /// </summary>
    public void PlayLevelSelected()
    {
        ConsoliAds.Instance.HideBanner();
        ConsoliAds.Instance.ShowInterstitial(2);
        LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(Loader());
    }


    public void RewardedVideoWatch()
    {
        ConsoliAds.Instance.ShowRewardedVideo(5);
    }
    /// <summary>
    /// Continues the same way as PlayLevelSelected but without an interstitial, and also hides the
    /// WatchVideo panel.
    /// </summary>
    public void OnRewardedComplete()
    {
        ConsoliAds.Instance.HideBanner();
        WatchVideo.SetActive(false);
        LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        StartCoroutine(Loader());      
    }
    public void Reset()
    {

    }
    IEnumerator Loader()
    {
        yield return new WaitForSeconds(2.0f);
        LevelSelection.SetActive(false);
        Loading.SetActive(true);
    }
    void Start()
    {
        if (Selection != null)
        {
            Selection.interactable = false;
        }
        // "VideosWatched" is overwritten with 2 every time this component starts.
        PlayerPrefs.SetInt("VideosWatched", 2);

        // In scenes that have a LoadingImage, the objective setup waits three seconds in
        // LoadingWaitImage; otherwise it runs at once.
        if(LoadingImage!=null)
        {
            StartCoroutine(LoadingWaitImage());
        }
        else
        {
            count = 0;
            Time.timeScale = 1;
            if (Objective != null)
            {
                Objective.SetActive(true);
                Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation();
                StartCoroutine(ObjectiveWait());
            }
        }
        
    }
    
    IEnumerator LoadingWaitImage()
    {
        yield return new WaitForSeconds(3.0f);
        count = 0;
        Time.timeScale = 1;
        if (Objective != null)
        {
            Objective.SetActive(true);
            Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation();
            StartCoroutine(ObjectiveWait());
        }
    }


    IEnumerator ObjectiveWait()
    {
        yield return new WaitForSeconds(1.0f);        
        // Types Conversation[0] at 0.05 s per character; WriteMyText enables its OK button when
        // the last character is shown.
        StartCoroutine(Texting.GetComponent<WriteMyText>().writetheText(Texting.GetComponent<Text>(), Conversation[0], 0.05f));
    }
    public void ObjectiveOkay()
    {
        // With UIOption false the objective OK does nothing. GetPlayerTutorial chooses between the
        // step-by-step tutorial and showing all buttons at once before firing Start_mission.
        if (UIOption)
        {            
            if(GetPlayerTutorial)
            {
                count = 0;
                PlayerUI.SetActive(true);
                // Only the first gameplay button appears, matching ConversationPlayer[0];
                // PlayerOkay reveals the rest one at a time.
                GamePlayBtn[count].SetActive(true);
                PlayerTutorial.SetActive(true);
                Objective.SetActive(false);
                StartCoroutine(TextEditorPlayer.GetComponent<WriteMyText>().writetheText(TextEditorPlayer.GetComponent<Text>(), ConversationPlayer[0], 0.05f));
            }
            else
            {
                foreach (GameObject g in GamePlayBtn)
                {
                    // TweenScale is disabled so the buttons appear without the tutorial's
                    // highlight tween.
                    g.GetComponent<TweenScale>().enabled = false;
                    g.SetActive(true);
                }
                Start_mission.Invoke();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Each call hides the current button, advances count and shows the next one with its line of
    /// text. With three buttons, the first two calls show buttons 1 and 2, and the third reaches
    /// count 3 == Length and ends the tutorial.
    /// </summary>
    public void PlayerOkay()
    {
        if (ThirdPersonChar != null)
        {
            // Character movement is locked on every tutorial step when a third-person character is
            // assigned.
            ThirdPersonChar.GetComponent<Invector.CharacterController.vTopDownController>().LockMovement = true;
        }
        if (count != GamePlayBtn.Length)
        {
            // The step's tween is set to play once before its button is hidden.
            GamePlayBtn[count].GetComponent<TweenScale>().style = UITweener.Style.Once;
            GamePlayBtn[count].SetActive(false);
        }
        count++;
        if (count != GamePlayBtn.Length)
        {
            GamePlayBtn[count].SetActive(true);
            GamePlayBtn[count].GetComponent<TweenScale>().enabled = true;
            StartCoroutine(TextEditorPlayer.GetComponent<WriteMyText>().writetheText(TextEditorPlayer.GetComponent<Text>(), ConversationPlayer[count], 0.05f));
            // OK stays disabled until WriteMyText finishes typing and re-enables it.
            OkayButton.interactable = false;
        }
        // After the last step, every button, the summary bar and the optional timer are shown, the
        // tutorial is hidden and ObjectiveComplete_Trigger fires.
        if (count == GamePlayBtn.Length)
        {
            SummaryPointsBar.SetActive(true);
            foreach (GameObject g in GamePlayBtn)
            {
                g.SetActive(true);
            }
            PlayerTutorial.SetActive(false);
            if(Timer!=null)
            {
                Timer.SetActive(true);
            }
            ObjectiveComplete_Trigger.Invoke();
        }
    }
    /// <summary>
    /// Toggles which weapon button is visible: with bowactve true the axe button is shown and the
    /// bow button hidden, and the reverse otherwise.
    /// </summary>
    public void SwitchWeapon()
    {
        if(bowactve)
        {
            
            AxeBtn.gameObject.SetActive(true);
            BowBtn.gameObject.SetActive(false);
            bowactve = false;
        }
        else
        {
            AxeBtn.gameObject.SetActive(false);
            BowBtn.gameObject.SetActive(true);
            bowactve = true;
        }
        // The switch button ignores clicks and raycasts for one second (SwitchBtnWait), so
        // repeated taps cannot flip the weapon again straight away.
        SwitchBtn.interactable = false;
        SwitchBtn.GetComponent<Image>().raycastTarget = false;
        StartCoroutine(SwitchBtnWait());
    }
    IEnumerator SwitchBtnWait()
    {
        yield return new WaitForSeconds(1.0f);
        SwitchBtn.interactable = true;
        SwitchBtn.GetComponent<Image>().raycastTarget = true;
    }
} 
