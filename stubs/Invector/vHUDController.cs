// Stand-in for the Invector character controller asset's HUD: the damage image and flag.
using UnityEngine;
using UnityEngine.UI;

namespace Invector.CharacterController
{
    public class vHUDController : MonoBehaviour
    {
        public static vHUDController instance;
        public Image damageImage;
        public bool damaged;

        void Awake()
        {
            instance = this;
        }
    }
}
