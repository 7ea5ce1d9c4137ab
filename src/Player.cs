using UnityEngine;

public class Player : MonoBehaviour
{
    private Spawner[] spawners;

    /// <summary>
    /// spawners is still null here unless SetSpawners already ran, so this usually returns without
    /// effect.
    /// </summary>
    void Awake()
    {
        StartSpawning();
    }

    public void SetSpawners(Spawner[] newSpawners)
    {
        spawners = newSpawners;
    }

    public void StartSpawning()
    {
        if (spawners == null) return;

        foreach (var spawner in spawners)
        {
            spawner.Spawn = true;
        }
    }

    public void StopSpawning()
    {
        // spawners must be set before this is called.
        foreach (var spawner in spawners)
        {
            spawner.Spawn = false;
        }
    }
}
