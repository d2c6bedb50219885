/*
 * Each frame, a particle system on this object or a child takes its start rotation and size from
 * the object's z rotation and scale, so new particles match the object's pose.
 */
using UnityEngine;

public class AfterImage : MonoBehaviour
{
    public ParticleSystem ps;

    // Use this for initialization
    void Start()
    {
        ps = GetComponentInChildren<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (ps != null)
        {
            var main = ps.main;
            if (main.startRotation.mode == ParticleSystemCurveMode.Constant)
            {
                // Rotation goes in as radians with the sign flipped, so a z angle of 90 degrees
                // becomes about -1.571.
                main.startRotation = transform.eulerAngles.z * (-Mathf.Deg2Rad);
                main.startSizeX = transform.localScale.x;
                main.startSizeY = transform.localScale.y;
                main.startSizeZ = transform.localScale.z;
            }
        }
    }
}
