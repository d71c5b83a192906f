using UnityEngine;
using UnityEngine.Events;

public class FishDetection : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Caught_Trigger;

    Animator anim;//anime sciprts
    float distance;//calc dist
    public bool caught = false;//where if player caught by cop
    public GameObject Target;//cops detect the target and keeps on them
    public GameObject Alis;//the enemy
    public Rigidbody rb;//rigidbody of alis
    public bool NotDead = true;
    bool Finished = true;

    void Start()
    {
        // Takes the Rigidbody from this object or a parent, so the chase moves the enemy body, not
        // just this trigger.
        rb = gameObject.GetComponentInParent<Rigidbody>();//getting from rigidbody
    }

    void Update()
    {
        if (caught && NotDead)//if caught
        {
            // Distance bands: over 20 gives up the chase, 5 to 20 moves forward, 5 or less stops
            // and plays the attack animation.
            distance = Vector3.Distance(transform.position, Target.transform.position);//dist = based from RV
            // Target height is replaced by Alis's height, so the enemy only turns on the Y axis
            // and never tilts.
            Vector3 TargetPos = new Vector3(Target.transform.position.x, Alis.transform.position.y, Target.transform.position.z);//changes focus
            Alis.transform.LookAt(TargetPos);

            if (distance > 20)//if dist greater than 20 cops is away then return to stance
            {
                caught = false;
                Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
                rb.MovePosition(transform.position);
            }

            else if (distance > 5)//go towards the player
            {
                Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
                // Advances about 1 unit per second along this object's forward direction.
                rb.MovePosition(transform.position + transform.forward * Time.deltaTime);
            }
            else if (distance <= 5)//damage comes in
            {
                Alis.GetComponent<Animator>().SetBool("EnemyMove", true);
                rb.velocity = Vector3.zero;
            }
        }

        else if (!NotDead)
        {
            caught = false;
        }

        // Only targets with playerhealth are checked; Finished is cleared once the player dies and
        // nothing else reads it.
        if (Target.gameObject.GetComponent<playerhealth>() != null)//gains playerhealth of dead player where cops left
        {
            if (Target.gameObject.GetComponent<playerhealth>().PlayerDied)
            {
                if (Finished)
                {
                    Finished = false;
                }
            }
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            caught = true;
        }
    }

    public void CaughtPlayer()//puysue
    {
        caught = true;
    }

    public void CaughtFalse()//stop pursue
    {
        caught = false;
        Alis.GetComponent<Animator>().SetBool("EnemyMove", false);
    }
}
