/*
 * Emits candy while Spawn is true. Each Update adds frame time, and once spawnRate seconds pass it
 * instantiates a candy from the candy-set manager at a random offset along its right axis. It then
 * plays the spawn sound and the Shoot animation and pushes its own body backwards.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] GameObject candyPrefab;
    [SerializeField] Transform spawnPoint;
    [SerializeField] Animator anim;
    [SerializeField] float spawnRate = 0.1f;
    [SerializeField] float spread = 1f;
    [SerializeField] float shootForce = 10f;

    [Header("Spawner has more parents?")]
    [Range(1, 2)]
    [SerializeField] int mainParentOrder = 1;
    
    [Header("Fly settings")]
    [SerializeField] bool canFly;
    Rigidbody2D myRB;
    float timer;
    Transform mainParent;
    bool isSpawning;

    void Awake()
    {
        myRB = GetComponent<Rigidbody2D>();
        // Without canFly the body is kinematic, so the recoil force in SpawnHandler has no effect.
        myRB.isKinematic = !canFly;

        // Order 2 skips one parent level; candies are parented there and so move with it.
        mainParent = mainParentOrder == 1 ? transform.parent : transform.parent.parent;
    }

    void Update()
    {
        if (Spawn)
        {
            SpawnHandler();
        }
    }

    void SpawnHandler()
    {
        timer += Time.deltaTime;

        if (timer >= spawnRate)
        {
            Instantiate(CandySetManager.instance.GetCandy,
            spawnPoint.position + transform.right * Random.Range(-spread, spread),
            spawnPoint.rotation,
            mainParent);

            SoundManager.instance.Spawn();

            anim.SetTrigger("Shoot");
            timer = 0f;
            myRB.AddForce(-myRB.transform.up * shootForce);
        }
    }

    public bool Spawn
    {
        get
        {
            return isSpawning;
        }
        set
        {
            isSpawning = value;
            if (!value) SoundManager.instance.StopSpawn();
        }
    }
}
