using UnityEngine;

public class PlayerFight : MonoBehaviour
{
    public bool Detection;//player is detected, bullets only alert the animal
    public GameObject[] Enemies;//enemies that go idle when the player dies
}
