/*
 * A fish counts its life down by each frame's time step and destroys its own game object once none
 * is left; SetRandomLife swaps the full 60 seconds for a random share of them.
 */
using UnityEngine;

public class Fish : MonoBehaviour
{
    public enum FishTypes
    {
        FishyFish,
        CoolCod,
        SnappySnapper,
        ShyShark,
        SageSalmon,
        CageyCatfish,
        GiantGoldfish
    }

    // Constants
    private const float LIFE_TIME = 60f;

    // Variables
    private float LifeLeft = LIFE_TIME;



    //|||||||||||||||||||||||||||||||||||||||| EVENTS ||||||||||||||||||||||||||||||||||||||||
    //=============================================================================== UPDATE
    private void Update()
    {
        LifeLeft -= Time.deltaTime;
        // At 0.02 s a frame, a full life ends at about frame 3000.
        if (LifeLeft <= 0)
        {
            Destroy(gameObject);
        }
    }



    //|||||||||||||||||||||||||||||||||||||||| METHODS ||||||||||||||||||||||||||||||||||||||||
    public void SetRandomLife()
    {
        LifeLeft = Random.Range(0f, LIFE_TIME);
    }
}
