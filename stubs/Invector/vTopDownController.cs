// Stand-in for the Invector top-down character controller asset: movement can be locked.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vTopDownController : MonoBehaviour
    {
        public bool LockMovement;
    }
}
