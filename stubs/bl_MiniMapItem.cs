// Stand-in for the minimap asset's item: an object is on the minimap while it holds this component.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    // Removes the item from the minimap.
    public void DestroyItem(bool immediate)
    {
        if (immediate)
        {
            DestroyImmediate(this);
        }
        else
        {
            Destroy(this);
        }
    }
}
