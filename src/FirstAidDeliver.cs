using UnityEngine;
using UnityEngine.Events;
public class FirstAidDeliver : MonoBehaviour
{
    [System.Serializable]
    public class TriggerEvent : UnityEvent { }
    [SerializeField]
    public TriggerEvent Cube_Drop;//mission accomplished
    public GameObject PickObjectsObject;//first aid game object where when trigger to drop cube

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider obj)//watch out for the first aid triggers
    {
        if (obj.tag == "CubeDrop")
        {
            // Freezing the body and keeping only its yaw leaves the cube upright where it is
            // dropped.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;//changes for the windows collider
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            // Clearing both tags and disabling this script stops the same drop from firing
            // Cube_Drop again.
            gameObject.tag = "Untagged";
            obj.gameObject.tag = "Untagged";
            obj.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
            Cube_Drop.Invoke();
            gameObject.GetComponent<FirstAidDeliver>().enabled = false;
            obj.gameObject.SetActive(false);
        }
    }
}
