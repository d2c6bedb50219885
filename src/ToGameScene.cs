/*
 * Plays title music on start. After a half-second wait, the first click swaps to main music, plays
 * the button sound, starts a fade and loads the Menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

public class ToGameScene : MonoBehaviour
{

    [EventRef]
    public string titlebgm;
    [EventRef]
    public string mainbgm;

    bool touch;

    public void Start()
    {
        GameManager.Instance.BGM = RuntimeManager.CreateInstance(titlebgm);
        GameManager.Instance.BGM.start();
        touch = false;
        // Clicks are ignored until Stay sets touch after 0.5 seconds.
        StartCoroutine(Stay());
    }

    private void Update()
    {
        if (touch && Input.GetMouseButtonDown(0))
        {
            GameManager.Instance.BGM.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
            // The old BGM is stopped with fade-out and released before the field is overwritten
            // with the new instance.
            GameManager.Instance.BGM.release();
            GameManager.Instance.BGM = RuntimeManager.CreateInstance(mainbgm);
            GameManager.Instance.BGM.start();
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(GameManager.Instance.DefaultButtonSound);
            GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
            // Sets timeScale back to 1 if a pause left it at zero.
            if(Time.timeScale == 0)
            {
                Time.timeScale = 1f;
            }
            GameManager.Instance.GetComponent<Fading>().BeginFade(-1);
            SceneManager.LoadScene("Menu");
        }
    }

    IEnumerator Stay()
    {
        yield return new WaitForSeconds(0.5f);
        touch = true;
    }
}
