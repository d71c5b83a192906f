using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.UI;

public class CarDamage : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent ThisKilled;//single
    public TriggerEvent AllKilled;//all killed
    public TriggerEvent NoOfKilled;//No of killed
    public TriggerEvent Fire;//Fire stops effect
    public TriggerEvent Smoke;//Smoke Stops effect
    public int NoKill;//count no of killed
    public GameObject PlayerFighting;//Player Object
    public Image EnemyHealthIm;//Enemy health image
    public GameManager Gm;//GameManager Script Assigned

    bool InvokeBool = true;//wait later one substract
    bool canshow = true;//is true means if Healthbar shows or not

    void Start()
    {
        // Requires an object named exactly "GameManager" in the scene, or Start throws.
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    //Each car Damage happens after collider of blades
    public IEnumerator EnemyDamage(float hamount)
    {
        EnemyHealthIm.GetComponent<Image>().fillAmount -= hamount;
        // A later hit on an already empty bar also reads 0; InvokeBool lets the kill steps run once.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount == 0 && InvokeBool)
        {
            InvokeBool = false;
            EnemyHealthIm.GetComponent<Image>().enabled = false;//healthbar will disappear
            // Adding a Rigidbody lets the wreck fall under physics; mass 500 keeps it heavy when
            // hit.
            gameObject.AddComponent<Rigidbody>();
            gameObject.GetComponent<Rigidbody>().mass = 500;
            EnemyHealthIm.GetComponent<Image>().enabled = false;//and image will not be visible
            ThisKilled.Invoke();//this car missionary killed 
            if(Gm.EnemyDefeated <= Gm.LevelEnemies)//if killng limit reached
            {
                AllKilled.Invoke();//all killed KaBOOM
            }

            if(NoKill <= Gm.EnemyDefeated)//if no of kills greater than 
            {
                NoOfKilled.Invoke();//target to destroy enemies has reached
            }

            Fire.Invoke();//applies fire effect

            yield return new WaitForSeconds(2);
        }

        // Smoke only starts when a hit leaves health strictly between 40% and 50%; a hit that
        // jumps past this band never triggers it.
        if (EnemyHealthIm.GetComponent<Image>().fillAmount > 0.4f && EnemyHealthIm.GetComponent<Image>().fillAmount < 0.5f)
        {
            yield return new WaitForSeconds(1);
            Smoke.Invoke();
        }

    }
}
