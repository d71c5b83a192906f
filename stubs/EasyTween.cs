// Stand-in for the EasyTween UI animation asset: no animation is played, the panel only flips
// between closed (at first) and open.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public bool IsOpen { get; private set; }

    // Opening activates the panel's object.
    public void OpenCloseObjectAnimation()
    {
        IsOpen = !IsOpen;
        if (IsOpen)
        {
            gameObject.SetActive(true);
        }
    }
}
