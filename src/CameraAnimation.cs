/*
 * Runs a timed intro sequence: Start fires GameBegin_Trigger, chained coroutines fire
 * GameBetween_Trigger one second later, toggle the Loading tween after TimerToCam more seconds,
 * and toggle it back with GameFinish_Trigger one second after that.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class CameraAnimation : MonoBehaviour 
{
    //Camera Functions Event
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent GameBegin_Trigger;
    [SerializeField]
    public TriggerEvent GameFinish_Trigger;
    [SerializeField]
    public TriggerEvent GameBetween_Trigger;

    public EasyTween Loading;//loading Anime scripts
    public float TimerToCam = 8.0f;//added to wait 

    void Start()
    {
        GameBegin_Trigger.Invoke();
        StartCoroutine(CameraWait());
    }

    void Update()
    {
        // Forces normal game speed every frame, so a pause set elsewhere is undone while this
        // component is enabled.
        Time.timeScale = 1;
    }

    //Trigger 2
    IEnumerator CameraWait()
    {
        yield return new WaitForSeconds(1);
        GameBetween_Trigger.Invoke();
        StartCoroutine(CameraEnd());
    }

    //Trigger 3
    IEnumerator CameraEnd()
    {
        yield return new WaitForSeconds(TimerToCam);
        Loading.OpenCloseObjectAnimation();
        StartCoroutine(LoadingEnd());
    }

    //Trigger 4
    IEnumerator LoadingEnd()
    {
        yield return new WaitForSeconds(1);
        Loading.OpenCloseObjectAnimation();
        GameFinish_Trigger.Invoke();
    }

}
