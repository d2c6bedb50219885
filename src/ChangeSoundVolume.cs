using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeSoundVolume : MonoBehaviour
{
    public Slider BGMSlider;
    public Slider SFXSlider;

    // Start is called before the first frame update
    void Start()
    {
        // GameManager saves both volumes on the first launch, so the sliders never read an unset
        // key.
        BGMSlider.value = PlayerPrefs.GetFloat ("BGMVolume");
        SFXSlider.value = PlayerPrefs.GetFloat ("SFXVolume");
    }

    // Update is called once per frame
    void Update()
    {
        // Every frame starts a coroutine that applies and saves the slider values 0.1 seconds
        // later.
        StartCoroutine(UpdateVolume());

        // On Android, the back button is reported as KeyCode.Escape.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            GameManager.Instance.GetComponent<ChangeSceneButton>().ToMenuContinueSound();
        }
    }

    private IEnumerator UpdateVolume()
    {
        // WaitForSeconds 分の待ち時間を発生させる。
        yield return new WaitForSeconds(0.1f);

        // 値渡し
        GameManager.Instance.bgmVolume = BGMSlider.value;
        GameManager.Instance.sfxVolume = SFXSlider.value;

        // 保存
        PlayerPrefs.SetFloat ("BGMVolume", BGMSlider.value);
        PlayerPrefs.SetFloat ("SFXVolume", SFXSlider.value);
        PlayerPrefs.Save ();
    }
}
