// Stand-in for the weapon holder of a character controller asset: the scripts only hold a reference.
using UnityEngine;

public class PlayerWeapons : MonoBehaviour
{
}
