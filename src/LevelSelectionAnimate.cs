using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelSelectionAnimate : MonoBehaviour 
{
    //level Selection Event
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent LevelTrigger;

    public GameObject[] LevelCompletion;
    public GameObject[] LevelSelectionBtn;
    bool LevelUpdate = true;

	void Start () 
    {
        LevelTrigger.Invoke();
        LevelUpdate = true;
        PlayerPrefs.GetInt("LevelsComplete", 10);
	}

    //plays each level selection bar one by one
    public void LevelSelectionAnimation()
    {
        foreach(GameObject g in LevelSelectionBtn)
        {
            g.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        }
    }

    //updates the level to interact where level is completed and level unlocked
    void FixedUpdate()
    {
        if (LevelUpdate)
        {
            int LevelsDone = PlayerPrefs.GetInt("LevelsComplete");//player prefs level done values 
            // Unlocks the first LevelsComplete buttons; a stored value larger than
            // LevelCompletion.Length throws.
            for (int i = 0; i < LevelsDone; i++)
            {
                LevelCompletion[i].GetComponent<Button>().interactable = true;
            }
            // Runs only once, on the first physics step after Start.
            LevelUpdate = false;
        }
    }

}
