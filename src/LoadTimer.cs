using UnityEngine;
using UnityEngine.UI;

public class LoadTimer : MonoBehaviour
{
    public Slider Bar;//loading bar where value main
    public Text Timer;//timer size goes with value

    void Start()//if loads timer assumes text value object
    {
        Timer.text = "0";
    }

    void Update()//if not loaded after timer it run from the start
    {
        // Slider value 0..1 is shown as a percent, e.g. 0.37 gives "37"; a full bar gives "100".
        float count = Bar.GetComponent<Slider>().value * 100;
        Timer.text = count.ToString("00");
    } 

}
