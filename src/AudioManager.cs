using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {
	public AudioClip[] bgm;
	public AudioSource bgmSound;

	public AudioClip[] hit;
	public AudioSource hitSound;

	public AudioClip[] gameEnd;
	public AudioSource gameEndSound;

    public AudioSource breakBox;

	public int bgmNumber;
	private int ran;

	
	// Use this for initialization
	void Start () {

		// ランダムに再生するBGMを選択
		bgmNumber = Random.Range(0, bgm.Length);
		// Integer Random.Range excludes the maximum, so the index is 0 to Length-1; an empty bgm
		// array throws here.
		bgmSound.clip = bgm[bgmNumber];
		bgmSound.loop = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
