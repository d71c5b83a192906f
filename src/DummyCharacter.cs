using UnityEngine;

public class DummyCharacter : MonoBehaviour
{
    public GameManager gm;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();//referenced from the gamemanager script
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Counts one mission and disables itself, so entering the Warehouse again cannot count
        // twice.
        if(other.tag == "Warehouse")//player enters otherwise mssioin done
        {
            Debug.Log("Finish");
            gm.MissionIncrement();
            gameObject.SetActive(false);//existing mission engages an the second checker will start
        }
    }

}
