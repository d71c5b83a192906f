// Stand-in for the first-person player of a character controller asset: hit points only.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;

    public void ApplyDamage(float damage, Transform attacker, bool isMeleeAttack)
    {
        hitPoints -= damage;
    }
}
