/*
 * Moves the camera toward the player's x and y every frame with SmoothDamp smoothing, and keeps
 * the camera's own z so the 2D view depth does not change.
 */
using UnityEngine;

public class CameraChasing : MonoBehaviour
{
    public Transform player;
    private Transform thisTransform;

    public Vector2 velocity;
    public float smothrate = 0.5f;

    void Start()
    {
        thisTransform = transform;
        // SmoothDamp reads and rewrites these per-axis velocities each frame, so the camera starts
        // with a small drift already set.
        velocity = new Vector2(0.5f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 updated = Vector2.zero;
        updated.x = Mathf.SmoothDamp(thisTransform.position.x, player.position.x, ref velocity.x, smothrate);
        updated.y = Mathf.SmoothDamp(thisTransform.position.y, player.position.y, ref velocity.y, smothrate);
        Vector3 updatedT = new Vector3(updated.x, updated.y, transform.position.z);
        transform.position = Vector3.Slerp(transform.position, updatedT, Time.time);
    }
}
