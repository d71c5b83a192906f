/*
 * Tracks an animal's health and takes 50 damage from each arrow that enters its trigger. On death
 * it disables the animal's colliders, plays the death animation and raises UnityEvents for
 * listeners wired in the inspector. OnTriggerEnter feeds EnemyDamage, and coroutines remove blood
 * sprites and apply delayed car damage. Start must run before any damage, because EnemyDamage
 * reads the GameManager found there.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class AnimalHealth : MonoBehaviour {

    [Serializable]
    public class TriggerEvent : UnityEvent {}
    
    /// <summary>
    /// SerializeField applies only to the next field, ThisKilled.
    /// </summary>
    [SerializeField]

    public TriggerEvent ThisKilled;
    public TriggerEvent AllKilled;
    public TriggerEvent NoOfKilled;
    public TriggerEvent Caught_Trigger;
    public int NoKill;




    public float hp = 100;
    private int maxvalue = 100;
    public GameObject PlayerFighting;
    public GameObject Head;
    private GameObject blood;
    private Animator anim;
    public GameObject AnimalCollider;
    public GameManager Gm;
    public GameObject BloodPNG;
    private bool canshow = true;
    /// <summary>
    /// Keeps the kill events to a single firing, because every later hit re-enters the death
    /// branch.
    /// </summary>
    private bool InvokeBool = true;

    // Use this for initialization
    void Start() {
        anim = GetComponent<Animator>();
        Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update() {

    }
    /// <summary>
    /// Example: at 100 hp two arrows kill, going 100 → 50 → 0, and the second call enters the death
    /// branch.
    /// </summary>
    public void EnemyDamage(float hamount)
    {
        hp -= hamount;
        Debug.Log(hp);
        // The death branch runs once hp reaches 0 or below, so mixed hits (0.25, 0.33, 50) still kill.
        if (hp <= 0)
        {
            gameObject.GetComponentInChildren<AudioSource>().enabled = false;
            if (InvokeBool)
            {
                InvokeBool = false;
                ThisKilled.Invoke();
                if (Gm.EnemyDefeated <= Gm.LevelEnemies)
                {
                    AllKilled.Invoke();
                }
                if (NoKill <= Gm.EnemyDefeated)
                {
                    NoOfKilled.Invoke();
                }
            }
            
            // GetComponentsInChildren also returns this object's own BoxCollider, so every hit box
            // stops taking arrows.
            foreach (BoxCollider boxColl in gameObject.GetComponentsInChildren<BoxCollider>())
            {
                boxColl.enabled = false;
            }
            Head.GetComponent<BoxCollider>().enabled = false;
            gameObject.GetComponent<Animator>().SetBool("Death", true);
            AnimalCollider.GetComponent<BoxCollider>().enabled = false;
            if (AnimalCollider.GetComponent<FishDetection>() != null)
            {
                AnimalCollider.GetComponent<FishDetection>().NotDead = false;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Arrow(Clone)")
        {
            gameObject.GetComponentInChildren<AudioSource>().enabled = true;
            blood = Instantiate(BloodPNG, gameObject.transform.position, Quaternion.identity);
            Caught_Trigger.Invoke();
            EnemyDamage(50);
            // hp is checked after the damage, so the hurt animation and the 5-second blood cleanup
            // run only when the animal survives. On a kill, the blood sprite stays in place.
            if (hp > 0)
            {
                gameObject.GetComponent<Animator>().SetTrigger("HitToBody");
                StartCoroutine(BloodWait(blood));
            }
        }
        if (other.gameObject.tag == "Car")
        {
            gameObject.GetComponent<Animator>().SetTrigger("HitByCar");
            // A car hit applies 1 damage after 2 seconds, which kills only if hp is already at or
            // below 1.
            StartCoroutine(DeathWait());
        }
    }

    IEnumerator BloodWait(GameObject obj)
    {
        yield return new WaitForSeconds(5);
        if (obj != null)
        {
            Destroy(obj);
        }
    }
    IEnumerator DeathWait()
    {
        yield return new WaitForSeconds(2);
        EnemyDamage(1);
    }
    /// <summary>
    /// Enables the head collider for an attack. EnemyDamage also turns it off on death.
    /// </summary>
    public void AttackOpen()
    {
        Head.GetComponent<BoxCollider>().enabled = true;
    }
    public void AttackClose()
    {
        Head.GetComponent<BoxCollider>().enabled = false;
    }
}
