/*
 * Holds two flags that other scripts read: a timer flag set two seconds after start, and a started
 * flag set by SetStart, PauseGame and PlayGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    private bool bool_time;
    private bool bool_start;

    void Start()
    {
        StartCoroutine(StartTime());
    }


    void Update()
    {

    }


    //キャラクターが落ちてくるまで
    IEnumerator StartTime()
    {
        yield return new WaitForSeconds(2f);
        bool_time = true;
    }

    public bool Gettime()
    {
        return bool_time;
    }

    public bool SetStart(bool b)
    {
        // Assigns the new value and returns it in one step.
        return bool_start = b;
    }
    public bool GetStart()
    {
        return bool_start;
    }

    public void PauseGame()
    {
        bool_start = false;
    }

    public void PlayGame()
    {
        bool_start = true;
    }
}
