/*
 * Projectile that removes itself after three seconds. When it hits an "En" enemy, it damages or
 * alerts the enemy, plays a splash, hides itself and attaches a copy of Cube at the enemy's hips,
 * then is destroyed half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

	public class bulletscript : MonoBehaviour {
        public PlayerFight PF;
        public GameManager Gm;
        GameObject bult;
	    public GameObject Cube;
		void Start () {
            Gm = GameObject.Find("GameManager").GetComponent<GameManager>();
            StartCoroutine(BulletDestroy());
        }
	
		void Update () {
		
		}
        public IEnumerator BulletDestroy()
        {
            yield return new WaitForSeconds(3.0f);
            if (gameObject.activeSelf)
            {
                DestroyImmediate(gameObject);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "En")
            {
                PF = GameObject.Find("3rdPersonController").GetComponent<PlayerFight>();

                // If the player's PlayerFight has Detection set, the hit only calls CaughtPlayer;
                // otherwise the enemy also takes 0.33 damage first.
                if (PF.Detection)
                {
                    other.gameObject.GetComponentInChildren<FishDetection>().CaughtPlayer();
                }
                else
                {   
                    other.gameObject.GetComponent<AnimalHealth>().EnemyDamage(0.33f);                    
                    other.gameObject.GetComponentInChildren<FishDetection>().CaughtPlayer();
                }
                if (other.gameObject.transform.FindChild("WhiteSplash").GetComponent<ParticleSystem>() != null)
                {
                    other.gameObject.transform.FindChild("WhiteSplash").GetComponent<ParticleSystem>().Play();
                }
                // The bullet is stopped and hidden rather than destroyed here, because destroying
                // it would also stop the BloodSplash coroutine running on it.
                gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
                MeshRenderer[] mr = gameObject.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer m in mr)
                {
                    m.enabled = false;
                }
                // Spawned at the hips bone. Setting transform.parent keeps that world position
                // while the copy follows the hips bone afterwards.
                Transform hips = other.gameObject.transform.FindChild("mixamorig:Hips");
                // The copy always uses a fixed -55 degree Y rotation, whatever the direction of
                // impact.
                bult = Instantiate(Cube, hips.position, Quaternion.Euler(new Vector3(0, -55, 0)));
                bult.SetActive(true);
                bult.transform.parent = hips;
                StartCoroutine(BloodSplash());

            }

            // Any collider on the IgnoreWallClipping layer destroys the bullet; this check runs
            // after the enemy branch as well.
            if (other.gameObject.layer == LayerMask.NameToLayer("IgnoreWallClipping"))
            {
                Destroy(gameObject);
            }
        }
        IEnumerator BloodSplash()
        {
            yield return new WaitForSeconds(0.5f);
            Destroy(gameObject);
        }
    }
