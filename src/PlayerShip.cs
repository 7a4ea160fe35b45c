/*
 * On Awake a ship caches its Transform and registers itself as Main.PlayerShip, so a later ship
 * replaces an earlier one.
 */
using UnityEngine;

public class PlayerShip : MonoBehaviour
{
    // References
    public Transform _transform;



    //|||||||||||||||||||||||||||||||||||||||| EVENTS ||||||||||||||||||||||||||||||||||||||||
    //=================================================================================== AWAKE
    private void Awake()
    {
        _transform = GetComponent<Transform>();
        Main.PlayerShip = this;
    }
}
