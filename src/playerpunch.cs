/*
 * Punch hitbox: "En" enemies play HitToBody, show their bloodSplash particles and take 0.25
 * damage, while "Vehicle" objects take 0.05 damage.
 */
using UnityEngine;

public class playerpunch : MonoBehaviour {
	
    public GameObject PlayerFight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "En")
        {
            
            obj.gameObject.GetComponent<Animator>().SetTrigger("HitToBody");
            if(obj.gameObject.transform.FindChild("bloodSplash").GetComponent<ParticleSystem>()!=null)
            {
                obj.gameObject.transform.FindChild("bloodSplash").GetComponent<ParticleSystem>().Play();
            }
            obj.gameObject.GetComponent<AnimalHealth>().EnemyDamage(0.25f);
        }
        if(obj.tag == "Vehicle")
        { 
            // The coroutine is started on the CarDamage component, so it runs on the vehicle's
            // object rather than this one.
            obj.gameObject.GetComponent<CarDamage>().StartCoroutine(obj.gameObject.GetComponent<CarDamage>().EnemyDamage(0.05f));

    }
    }
}
