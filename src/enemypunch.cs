using UnityEngine;

public class enemypunch : MonoBehaviour {
    public GameObject MainChar;
    AudioSource audiosource; 
    // Use this for initialization
	void Start () {
        audiosource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Every "Player" collider entering this trigger starts Damage(2) on MainChar's playerhealth.
    /// </summary>
    private void OnTriggerEnter(Collider obj)
    {
        if (obj.tag == "Player")
        {
            // Started on playerhealth, so the coroutine keeps running even if this object is
            // disabled.
            MainChar.GetComponent<playerhealth>().StartCoroutine(MainChar.GetComponent<playerhealth>().Damage(2));
        }
    }
}
