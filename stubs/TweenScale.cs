// Stand-in for the scale tween of a UI tween asset (TweenScale and its UITweener base): a
// behaviour with a play style and no animation.
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once
    }

    public Style style;
}

public class TweenScale : UITweener
{
}
