/*
 * Fills the area around this spawner with fish: 75 at start-up with randomized life, then one more
 * every 0.75 to 2 seconds while the player ship is within 50 units. Each fish gets its species
 * from a chain of random rolls, a random rotation, and a position on a ring 2 to 9 units from the
 * spawner.
 */
using UnityEngine;

public class FishSpawner : MonoBehaviour
{
    // Constants
    public const float SPAWNER_WORK_DISTANCE = 50f;
    public const float SPAWN_MIN_COOLDOWN = 0.75f;
    public const float SPAWN_MAX_COOLDOWN = 2f;
    private const int SPAWN_FISHES_ON_START = 75;
    private const float SPAWN_CHANCE_GIANT_GOLDFISH = 0.0003f;
    private const float SPAWN_CHANCE_CAGEY_CATFISH = 0.002f;
    private const float SPAWN_CHANCE_SAGE_SALMON = 0.002f;
    private const float SPAWN_CHANCE_SHY_SHARK = 0.002f;
    private const float SPAWN_CHANCE_SNAPPY_SNAPPER = 0.002f;
    /// <summary>
    /// The rolls in SpawnFish are chained, so each species only gets its roll if every rarer one
    /// failed; cod's real chance is about 0.9997 × 0.998⁴ × 0.3 ≈ 0.2975.
    /// </summary>
    private const float SPAWN_CHANCE_COOL_COD = 0.3f;
    private const float SPAWN_CHANCE_FISHY_FISH = 1f;
    private const float FISH_MIN_SPAWN_DISTANCE_FROM_SPAWNER = 2f;
    private const float FISH_MAX_SPAWN_DISTANCE_FROM_SPAWNER = 9f;

    // Variables
    private float SpawnCooldown;

    // References
    private Transform _transform;



    //|||||||||||||||||||||||||||||||||||||||| EVENTS ||||||||||||||||||||||||||||||||||||||||
    //=================================================================================== AWAKE
    private void Awake()
    {
        // Awake runs before Start, so this is already set when Start's spawns read the spawner
        // position.
        _transform = GetComponent<Transform>();
    }

    //=============================================================================== START
    private void Start()
    {
        for (int i = 0; i < SPAWN_FISHES_ON_START; i++)
        {
            SpawnFish(true);
        }
    }

    //=============================================================================== UPDATE
    private void Update()
    {
        if (PlayerIsCloseEnough())
        {
            // The cooldown starts at zero, so the first spawn comes on the first frame the player
            // is close; while the player is away the timer stays frozen.
            SpawnCooldown -= Time.deltaTime;
            if (SpawnCooldown <= 0)
            {
                SpawnFish(false);
                // Adding rather than assigning carries any overshoot over: at -0.1 with a roll of
                // 1.2, the next spawn comes in 1.1 seconds.
                SpawnCooldown += Random.Range(SPAWN_MIN_COOLDOWN, SPAWN_MAX_COOLDOWN);
            }
        }
    }



    //|||||||||||||||||||||||||||||||||||||||| METHODS ||||||||||||||||||||||||||||||||||||||||
    private bool PlayerIsCloseEnough()
    {
        // Vector2.Distance ignores z, so only the x/y separation counts.
        return (Vector2.Distance(Main.PlayerShip._transform.position, _transform.position) <= SPAWNER_WORK_DISTANCE);
    }

    private void SpawnFish(bool randomLifePercentage)
    {
        // Distance And Angle
        float dist = Random.Range(FISH_MIN_SPAWN_DISTANCE_FROM_SPAWNER, FISH_MAX_SPAWN_DISTANCE_FROM_SPAWNER);
        float angle = Random.Range(0f, Mathf.PI * 2);

        // Fish Type
        Fish.FishTypes fishType = Fish.FishTypes.FishyFish;
        if (Random.Range(0f, 1f) <= SPAWN_CHANCE_GIANT_GOLDFISH)
        {
            fishType = Fish.FishTypes.GiantGoldfish;
        }
        else if (Random.Range(0f, 1f) <= SPAWN_CHANCE_CAGEY_CATFISH)
        {
            fishType = Fish.FishTypes.CageyCatfish;
        }
        else if (Random.Range(0f, 1f) <= SPAWN_CHANCE_SAGE_SALMON)
        {
            fishType = Fish.FishTypes.SageSalmon;
        }
        else if (Random.Range(0f, 1f) <= SPAWN_CHANCE_SHY_SHARK)
        {
            fishType = Fish.FishTypes.ShyShark;
        }
        else if (Random.Range(0f, 1f) <= SPAWN_CHANCE_SNAPPY_SNAPPER)
        {
            fishType = Fish.FishTypes.SnappySnapper;
        }
        else if (Random.Range(0f, 1f) <= SPAWN_CHANCE_COOL_COD)
        {
            fishType = Fish.FishTypes.CoolCod;
        }

        // Spawn Fish
        GameObject spawnedFish = Instantiate(Resources.Load("Fish/Fish" + fishType.ToString()) as GameObject);
        spawnedFish.transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360f));
        // The angle is in radians; angle 0 with dist 5 places the fish 5 units along +x.
        spawnedFish.transform.position = _transform.position + new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * dist;
        if (randomLifePercentage)
        {
            spawnedFish.GetComponent<Fish>().SetRandomLife();
        }
    }
}
