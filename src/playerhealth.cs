using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Invector.CharacterController;

public class playerhealth : MonoBehaviour {

    public GameManager gm;
    public int hp = 100;
    public GameObject PlayerFight;
    public GameObject Health;
    public bool PlayerDied;
    public vHUDController hud;
    
	// Use this for initialization
	void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        hud = vHUDController.instance;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Takes amount from hp and mirrors it on the Health slider. Death is tested on the slider value,
    /// which the Slider clamps to its min and max.
    /// </summary>
    public IEnumerator Damage(int amount)
    {
        hp = hp - amount;
        Health.GetComponent<Slider>().value = hp;

        if (hud != null)
        {
            hud.damageImage.enabled = true;
            hud.damaged = true;
        }
        if (Health.GetComponent<Slider>().value <= 0)
        {
            gameObject.GetComponent<Animator>().SetTrigger("DeathPl");
            // Every enemy is set to idle before the one-second wait of scaled time, and only then
            // is GameManager.PlayerDied called.
            foreach (GameObject g in PlayerFight.GetComponent<PlayerFight>().Enemies)
            {
                g.GetComponent<Animator>().SetBool("Idle", true);
            }
            PlayerDied = true;
            yield return new WaitForSeconds(1.0f);
            gm.PlayerDied();


        }

    }



}
