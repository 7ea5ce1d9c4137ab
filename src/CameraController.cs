/*
 * Eases the camera's x toward a target given to SetTarget, keeping y and z. SetTarget zeroes
 * moveTimer, and Update then advances it by deltaTime/moveTime until it reaches 1, each frame
 * lerping from the current position rather than the start, so the move slows near the end.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] 
    private float moveTime = 5;

    private Vector3 targetPos;

    private float moveTimer;

    public void SetTarget(Vector3 newPos)
    {
        targetPos = newPos;
        moveTimer = 0;
    }

    void Update()
    {
        if(moveTimer < 1) Move();
    }

    void Move()
    {
        // With moveTime 5 the timer passes 1 after about 5 seconds; Mathf.Lerp clamps t to 1, so
        // the last step lands exactly on targetPos.x.
        moveTimer += (Time.deltaTime)/moveTime;
        transform.position = new Vector3(Mathf.Lerp(transform.position.x, targetPos.x, moveTimer), transform.position.y, transform.position.z); 
    }

    void OnDrawGizmos()
    {
        Vector3 camSize = new Vector3(16f, 28, 0.01f);
        Gizmos.DrawWireCube(new Vector3(0, 6, 0), camSize);
        Gizmos.DrawWireCube(new Vector3(50, 6, 0), camSize);
        Gizmos.DrawWireCube(new Vector3(100, 6, 0), camSize);

        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, camSize);
    }

}
