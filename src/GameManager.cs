using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class GameManager : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent WoodsCompleted_Trigger;//for woods chopping trigger
    [SerializeField]
    public TriggerEvent MeatCompleted_Trigger;//for Meat collection
    [SerializeField]
    public TriggerEvent Woods_Interrupt;//for Wood interrupt
    [SerializeField]
    public TriggerEvent Enemies_Trigger;//for enemy to destroy or rigidbody
   
    //Different Game objects
    public UIController UI;
    public bool AllKilledComplete;//Destory every single enemy
    #region Enemies
    [Header("************Enemies**********")]
    #endregion
    public int LevelEnemies;//for enemies to destroy variable
    public int EnemyDefeated;//number
    #region Woods
    [Header("************Woods**********")]
    #endregion
    public int TotalWoods;//for total woods  to count and turns to total
    public int WoodsChopped; //woods counted
    public Text WoodCount;//UI counters text
    #region Missions
    [Header("************Missions**********")]
    #endregion
    public int MissionsCompleted;//for total missions accomplished
    public int MissionsTotal;//total missions count and accompished
    #region Boxes Delivered
    [Header("************Boxes Delivered**********")]
    #endregion
    public int TotalBoxes;//total boxes
    public int BoxesDelivered;//counted
    #region Meat Collected
    [Header("************Meat Collected**********")]
    #endregion
    public int TotalMeat;
    public int MeatCollected;
    public Text MeatCount;//text for meat counter in UI
    #region Gameover Score
    [Header("************Gameover Score**********")]
    #endregion
    public int GameOverTotal;//total number
    public int GameOverScore;//counter current
    bool LevelFinished;//level done runs once
    void Start()
    {
        // Shows the starting counts, e.g. "0/3", before any increment.
        WoodCount.text = string.Empty + WoodsChopped + "/" + TotalWoods;//to make it loaded in the start of the game
        MeatCount.text = string.Empty + MeatCollected + "/" + TotalMeat;//same as above
        Screen.SetResolution(1024, 576, true);
        UI = GameObject.Find("UIController").GetComponent<UIController>();
        ConsoliAds.Instance.HideBanner();
    }
    void Update()
    {

	}
    #region Enemy_Count
    #region EnemyID
    //Enemy Count
    public void EnemyIncrement()
    {
        EnemyDefeated++;//increment by the enemy

        // Exact equality fires the trigger once, when the count first reaches LevelEnemies.
        if (EnemyDefeated == LevelEnemies)//levels enemties destroyed player wins
        {
            Enemies_Trigger.Invoke();//40 Fire stops and car Destruction 1-3
        }

        // The win check is repeated in each increment, so whichever goal is finished last ends the
        // level; with AllKilledComplete false the level never ends here.
        if (AllKilledComplete&&//condtions for level done
            EnemyDefeated >= LevelEnemies//kills all
            && MissionsCompleted >= MissionsTotal//Completes all missions
            && WoodsChopped == TotalWoods//choping woods
            && MeatCollected == TotalMeat)//collecting meat
        {
            StartCoroutine(LEVELDONE());//level is complete somehow
        }
    }
    #endregion
    #region WoodID
    public void WoodsIncrement()
    {
        WoodsChopped++;//number of woods choped
        WoodCount.text = string.Empty + WoodsChopped + "/" + TotalWoods;//updated each woods to check 3/3
        // The interrupt fires on the second wood, 2 s later, whatever TotalWoods is.
        if (WoodsChopped == 2)
        {
            StartCoroutine(WoodInteruptTime());//some woods chopped again where player didn't notice
        }
        if(WoodsChopped == TotalWoods)
        {
            WoodsCompleted_Trigger.Invoke();//17 trigger completed SM
        }
        if (AllKilledComplete &&
            EnemyDefeated >= LevelEnemies
            && MissionsCompleted >= MissionsTotal
            && WoodsChopped == TotalWoods
            && MeatCollected == TotalMeat)
        {
            StartCoroutine(LEVELDONE());//wins
        }
    }

    IEnumerator WoodInteruptTime()
    {
        yield return new WaitForSeconds(2);
        Woods_Interrupt.Invoke();//Sm 34
    }
    #endregion
    #region MeatID
    public void MeatIncrement()
    {
        MeatCollected++;//number of meats collected
        MeatCount.text = string.Empty + MeatCollected + "/" + TotalMeat;//text updates
        if (MeatCollected == TotalMeat)
        {
            MeatCompleted_Trigger.Invoke();//18 trigger stops SM
        }
        // Uses >= where the other checks use ==, so counts past their totals still win here.
        if (AllKilledComplete &&
            EnemyDefeated >= LevelEnemies
            && MissionsCompleted >= MissionsTotal
            && WoodsChopped >= TotalWoods
            && MeatCollected >= TotalMeat)
        {
            StartCoroutine(LEVELDONE());//level completed
        }
    }
    #endregion
    #region GameOverID
    //Game Over COunt
    public void GameOverIncrement()
    {
        GameOverScore++;//killed player not as thief
        if (AllKilledComplete && GameOverScore >= GameOverTotal)
        {
            StartCoroutine(GameOverWait());//cop where all thiev killed Game Over player
        }
    }
    #endregion
    #region BoxesID
    public void BoxesIncrement()
    {
        BoxesDelivered++;
        // Box levels ignore wood and meat and need BoxesDelivered to equal TotalBoxes exactly.
        if (AllKilledComplete &&
            EnemyDefeated >= LevelEnemies
            && MissionsCompleted >= MissionsTotal
            && TotalBoxes == BoxesDelivered)
        {
            StartCoroutine(LEVELDONE());//finish
        }
    }
    #endregion
    #region MissionID
    public void MissionIncrement()
    {
        MissionsCompleted++;
        if (AllKilledComplete &&
            EnemyDefeated >= LevelEnemies
            && MissionsCompleted >= MissionsTotal
            && WoodsChopped == TotalWoods
            && MeatCollected == TotalMeat)
        {
            StartCoroutine(LEVELDONE());//level complete
        }
    }
    #endregion
    /// <summary>
    /// Several increments can each start this; only the first run shows the win tween, ad and
    /// unlock.
    /// </summary>
    IEnumerator LEVELDONE()
    {
        if (LevelFinished)
        {
            yield break;
        }
        LevelFinished = true;
        yield return new WaitForSeconds(3);
        UI.Winner.GetComponent<EasyTween>().OpenCloseObjectAnimation();//opens congratulation where player completed
        UI.Level_Success.Invoke();//28
        Debug.Log("Level done");
        // Unlocks the next level only when the level just won is the newest one, e.g. Level 3 with
        // LevelsComplete 2 becomes 3; replaying older levels unlocks nothing.
        if (PlayerPrefs.GetInt("Level") - 1 == PlayerPrefs.GetInt("LevelsComplete"))
        {
            PlayerPrefs.SetInt("LevelsComplete", PlayerPrefs.GetInt("LevelsComplete") + 1);//once level completed other bar opens
        }
        ConsoliAds.Instance.ShowInterstitial(4);
        StartCoroutine(TimeZero());
    }

    public void PlayerDied()
    {
        StartCoroutine(GameOverWait());
    }

    IEnumerator GameOverWait()
    {
        yield return new WaitForSeconds(2);
        UI.GameOverMenu.Invoke();//21
        ConsoliAds.Instance.ShowInterstitial(4);
        StartCoroutine(TimeZero());
    }
    /// <summary>
    /// Pauses 2 s after the win or game-over screen appears; CameraAnimation.Update resets
    /// timeScale to 1 in a scene that contains it.
    /// </summary>
    IEnumerator TimeZero()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;//stop player
    }
    #endregion
}
