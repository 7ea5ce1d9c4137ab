/*
 * On creation, launches the candy along its local right axis at a random speed between the two
 * serialized limits and gives it a random rotation in degrees.
 */
using UnityEngine;

public class Candy : MonoBehaviour
{
    [SerializeField]
    private float minSpawnForce = 10;
    [SerializeField]
    private float maxSpawnForce = 20;

    [SerializeField]
    private Rigidbody2D rb2D;

    void Awake()
    {
        rb2D.velocity = transform.right * Random.Range(minSpawnForce, maxSpawnForce);
        rb2D.rotation = Random.Range(0, 360);
    }
}
