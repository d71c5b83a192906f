/*
 * Adds one to the GameManager's game-over count when a Thief-tagged collider enters, then untags
 * both objects so that thief is not counted again.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    public GameManager gm;

    void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider obj)//cops where player killed in as cop
    {
        if (obj.tag == "Thief")
        {
            gm.GameOverIncrement();
            obj.tag = "Untagged";
            gameObject.tag = "Untagged";
        }
    }
}
