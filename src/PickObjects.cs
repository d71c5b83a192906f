using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class PickObjects : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Talk;//dialogue
    [SerializeField]
    public TriggerEvent Mission_One;//for mission ones
    [SerializeField]
    public TriggerEvent Mission_Two;//for missions Two

    public GameManager gm;//gamemanager variables

    //Objects Public Variables here
    public Button CarBTN;//up picking objects when FPS controller
    public GameObject CurrentBox;//checks trigger entered
    public Button BombPlant;//sets for plant bomb
    public GameObject BombBar;//bomb bar to complete
    public Button FireBtn;//when fpschar against fire to remove
    public GameObject FireBar;//sets the bar based on which type
    public Button PickLock;//for picklock

    bool FireHit = true;//hits in 2 seconds not by fire otherwise health damge
    void Start()
    {
        
    }

    void Update()
    {

    }
    void OnTriggerStay(Collider obj)//if went hit fire on fpschar
    {
        if (obj.tag == "Fire" && FireHit)
        {
            // Fire does 5 damage at most once every 2 s while the player stays inside it.
            gameObject.GetComponentInParent<FPSPlayer>().ApplyDamage(5, null, false);//damage applied
            FireHit = false;//then wait till 2 seconds
            StartCoroutine(FireHitWait());
        }
    }

    IEnumerator FireHitWait()
    {
        yield return new WaitForSeconds(2);
        FireHit = true;
    }

    void OnTriggerEnter(Collider obj)
    {
        //If Cube or car eneterd=== activates button to open car show missionary where a dialogue appear
        if (obj.tag == "Cube" || obj.tag == "Car")
        {
            CarBTN.gameObject.SetActive(true);
            CurrentBox = obj.gameObject;
        }

        if(obj.tag == "Bonfire")//active for first thiev where player start with the bonfire and first dialogue
        {
            FireBtn.gameObject.SetActive(true);
        }
        if(obj.tag == "FinalPoint")//last checkpoint for warehouse location
        {
            Mission_One.Invoke();//34
        }

        if (obj.tag == "FinalPoint2")//2 what happens first after talking
        {
            Mission_Two.Invoke();//34
        }

        if(obj.tag == "Police")//if entered then rests the animation and walks towards the fpschar location
        {
            
            if (obj.GetComponent<Animator>() != null)//rests its posture
            {
                obj.GetComponent<Animator>().SetBool("InfTalk", true);
            }
           
            // The first LookAt is replaced by the second, which keeps the police upright at their
            // own height.
            obj.gameObject.transform.LookAt(gameObject.transform.parent);//looks fpschar location

            Vector3 TargetPos = new Vector3(gameObject.transform.position.x, obj.gameObject.transform.position.y, gameObject.transform.position.z);//focusses
            obj.gameObject.transform.LookAt(TargetPos);//looks at on move

            // Stops the player from moving while Talk plays; nothing shown here unlocks it.
            gameObject.GetComponentInParent<Invector.CharacterController.vTopDownController>().LockMovement = true;
            Talk.Invoke();//37 towards same mission until unlocked by acought
        }

        
    }

    IEnumerator FamilyWait()
    {
        yield return new WaitForSeconds(3);

        gm = GameObject.Find("GameManager").GetComponent<GameManager>();//the enemy who loyalty killed as a thief
        
        gm.MissionIncrement();//first checker mission done yes
    }

    void OnTriggerExit(Collider obj)
    {
        if(obj.tag == "Death")//Game over dies
        {
            // Looked up here because gm is never set in Start.
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            gm.GameOverIncrement();
        }

        if(obj.tag == "Bonfire")//after bonfire ends
        {
            FireBtn.gameObject.SetActive(false);
            FireBar.SetActive(false);
            // Leaving the bonfire resets the fire bar's progress to empty.
            FireBar.GetComponent<Image>().fillAmount = 0;
        }
    }
}
