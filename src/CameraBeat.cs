/*
 * Animates an orthographic camera's size. BeatCamera arms a one-shot pulse, and FixedUpdate plays
 * it by shrinking size toward zoomsize, then growing it back to the size captured in Start, then
 * snapping to that size. ZoomOutToIn is separate: it shrinks the view by one step per call, so the
 * caller drives it every frame.
 */
using UnityEngine;

public class CameraBeat : MonoBehaviour {

    public float basesize;

    public float size;
    public float zoomsize;

    public float beatsize;

    /// <summary>
    /// Copied from size in Start. The pulse grows back to this value and ends on it.
    /// </summary>
    private float originalsize;
    private float originalbeat;
    private bool camerabeating;

    public float zoominsize;
    private bool zoomOutToIning = false;

    // 0: in 1: out

    private int turn;
	// Use this for initialization
	void Start () {
        camerabeating = false;
        turn = 0;
        originalsize = size;
    }

    public void BeatCamera()
    {
        camerabeating = true;
    }

    /// <summary>
    /// Each call moves the view one frame's step on from its current size, and back to 5 once it
    /// is below zoomSize.
    /// </summary>
    public void ZoomOutToIn(float zoomSize, float inToOutSpeed)
    {
        // This local hides the size field, so this method never changes the pulse's state.
        float size = GetComponent<Camera>().orthographicSize;
        
        if (size >= zoomSize)
        {
            size -= Time.deltaTime * inToOutSpeed;

            GetComponent<Camera>().orthographicSize = size;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 5.0f;
        }
    }

    private void FixedUpdate()
    {
        if (camerabeating)
        {
            switch (turn)
            {
                case 0:
                    // In FixedUpdate, Time.deltaTime returns the fixed step. With beatsize 10 and
                    // a 0.02 s step, size drops 0.2 per step, so 5 passes a zoomsize of 4.5 on the
                    // third step.
                    size -= Time.deltaTime * beatsize;

                    GetComponent<Camera>().orthographicSize = size;

                    if (size <= zoomsize)
                        turn = 1;
                    break;
                case 1:
                    size += Time.deltaTime * beatsize;

                    GetComponent<Camera>().orthographicSize = size;
                    if (size >= originalsize)
                        turn = 2;
                    break;
                case 2:
                    size = originalsize;

                    GetComponent<Camera>().orthographicSize = size;

                    // Resetting turn lets the next BeatCamera call start a fresh pulse; a call
                    // made mid-pulse only keeps the flag set.
                    camerabeating = false;
                    turn = 0;
                    break;
            }
        }
    }
}
