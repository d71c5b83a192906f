using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public Transform camTransform;//camera assigned to transform

    public float shakeDuration;//shake time duration
    public float shakeAmount = 0.7f;//amount of time duration
    public float decreaseFactor = 1.0f;//reduce vector 

    /// <summary>
    /// Captured in OnEnable; the shake is always offset from this point, so moving camTransform
    /// while enabled is undone on the next frame.
    /// </summary>
    Vector3 originalPos;//to store the original positions

    void Awake()
    {
        if (camTransform == null)// if the camera is null
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()// enables the components before entering the Update event
    {
        originalPos = camTransform.localPosition;//declare the original position
    }

    void Update()//calls every frame
    {
        if (shakeDuration > 0)//if the shake duration is higher that zero the camera shake and stores in orignal position
        {
            // Offset is random within a sphere of radius shakeAmount, e.g. 0.7 means up to 0.7
            // units from originalPos.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // With decreaseFactor 1 a shakeDuration of 0.5 lasts about 0.5 s; a factor of 2 halves
            // that.
            shakeDuration -= Time.deltaTime * decreaseFactor;//decreases the time durection inversely
        }
        else// if the duration shake is less than zero 
        {
            shakeDuration = 0f;//deafult vlaue is zero
            // Runs every frame while idle, so nothing else can move camTransform's local position
            // while this component is enabled.
            camTransform.localPosition = originalPos;//and resets to original position inside
        }
    }
}
