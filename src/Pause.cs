/*
 * Pausing plays a one-shot FMOD button sound at the shared SFX volume, shows the pause menu and
 * sets timeScale to 0. Resuming sets timeScale back to 1 and hides the menu.
 */
using UnityEngine;
using FMODUnity;

public class Pause : MonoBehaviour
{
    public GameObject pauseMenu;
    [EventRef]
    public string PauseButtonSound;
    public FMOD.Studio.EventInstance ButtonSound;

    public void PauseGame()
    {
        ButtonSound = RuntimeManager.CreateInstance(PauseButtonSound);
        ButtonSound.setVolume(GameManager.Instance.sfxVolume);
        ButtonSound.start();
        ButtonSound.release();
        pauseMenu.SetActive(true);
        Time.timeScale = 0f;
    }

    public void PlayGame()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
    }
}
