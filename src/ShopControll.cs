/*
 * Controls the shop scene: tab switching, the touch drag threshold, the combo point label and the
 * Android back key. It also holds the FMOD event paths that ShopCharaters reads for purchase,
 * equip and fail sounds. SelectShop records the open tab. Each tab handler turns off the open
 * tab's button sprite and slide, then shows its own.
 */
using System.Collections;
using FMOD.Studio;
using FMODUnity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopControll : MonoBehaviour{
    [EventRef]
    public string PurchaseSound;
    [EventRef]
    public string UsingSound;
    [EventRef]
    public string FailPurchaseSound;
    [EventRef]
    public string ShopSelectButtonSound;

    /// <summary>
    /// Index of the open tab: 0 character, 1 tail effect, 2 hit effect, 3 item.
    /// </summary>
    private int SelectShop;
    

    public Text ComboPoint;
    public Text ShopPageText;
	public Button CharacterButton;
	public Button TailEffectButton;
	public Button HitEffectButton;
	public Button ItemButton;
	public Sprite ShopButtonCharacterOn;
	public Sprite ShopButtonCharacterOff;
	public Sprite ShopButtonTailEffectOn;
	public Sprite ShopButtonTailEffectOff;
    public Sprite ShopButtonHitEffectOn;
    public Sprite ShopButtonHitEffectOff;
	public Sprite ShopButtonItemButtonOn;
	public Sprite ShopButtonItemButtonOff;
    public GameObject CharacterSlide;
    public GameObject TailSlide;
    public GameObject HitSlide;
    public GameObject ItemSlide;

    private const float inchToCm = 2.54f;

    [SerializeField]
    private EventSystem eventSystem;
    [SerializeField]
    private float dragThresholdCM = 0.5f;

    //드래그역치 위해
    
    private void SetDragThreshold()
    {
        if (eventSystem != null)
        {
            // Converts centimetres to pixels through the screen's dpi. Example: 0.5 cm at 320 dpi
            // is 0.5 × 320 / 2.54 ≈ 62.99, truncated to 62. Screen.dpi reads 0 when unknown, which
            // gives a threshold of 0.
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
        }
    }
    private void Awake()
    {
        // Set in Awake so the threshold applies before the first drag.
        SetDragThreshold();
    }


    void Start () {
        // Starts on the character tab, so the first switch closes the character button and slide.
        SelectShop = 0;   
    }
    
    void Update ()
    {

        // A refresh coroutine is started every frame, and each one writes the balance one scaled
        // second after it began.
        StartCoroutine(ShowComboPoint());
        // On Android the back key returns to the menu through the ChangeSceneButton on the
        // GameManager object.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            GameManager.Instance.GetComponent<ChangeSceneButton>().ToMenuContinueSound();
        }

    }
    
    
    
    /// <summary>
    /// The click plays before the check, so pressing the already open tab still clicks but changes
    /// nothing.
    /// </summary>
    public void ShopButtonCharacter()
	{
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(ShopSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        int i = 0;
		if (SelectShop == i)
		{
			return;
		}
		// Closes whichever tab is open, including the item tab (case 3).
		switch (SelectShop)
		{
            case 0:
                    CharacterButton.GetComponent<Image>().sprite = ShopButtonCharacterOff;
                    CharacterSlide.gameObject.SetActive(false);
                    break;
		    case 1:
                    TailEffectButton.GetComponent<Image>().sprite = ShopButtonTailEffectOff;
                    TailSlide.gameObject.SetActive(false);
                    break;
            case 2:
                    HitEffectButton.GetComponent<Image>().sprite = ShopButtonHitEffectOff;
                    HitSlide.gameObject.SetActive(false);
                    break;
            case 3:
                    ItemButton.GetComponent<Image>().sprite = ShopButtonItemButtonOff;
                    ItemSlide.gameObject.SetActive(false);
                    break;
		}

		SelectShop = i;
		CharacterButton.GetComponent<Image>().sprite = ShopButtonCharacterOn;
        ShopPageText.text = "Character";
        CharacterSlide.gameObject.SetActive(true);
    }

	public void ShopButtonTailEffect()
	{
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(ShopSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        int i = 1;
        if (SelectShop == i)
		{
			return;
		}
		switch (SelectShop)
		{
            case 0:
                CharacterButton.GetComponent<Image>().sprite = ShopButtonCharacterOff;
                CharacterSlide.gameObject.SetActive(false);
                break;
            case 1:
                TailEffectButton.GetComponent<Image>().sprite = ShopButtonTailEffectOff;
                TailSlide.gameObject.SetActive(false);
                break;
            case 2:
                HitEffectButton.GetComponent<Image>().sprite = ShopButtonHitEffectOff;
                HitSlide.gameObject.SetActive(false);
                break;
            case 3:
                ItemButton.GetComponent<Image>().sprite = ShopButtonItemButtonOff;
                ItemSlide.gameObject.SetActive(false);
                break;
        }

		
		SelectShop = i;
		TailEffectButton.GetComponent<Image>().sprite = ShopButtonTailEffectOn;
        ShopPageText.text = "Tail Effect";
        TailSlide.gameObject.SetActive(true);
    }

	public void ShopButtonHitEffect()
	{
        GameManager.Instance.SFX = RuntimeManager.CreateInstance(ShopSelectButtonSound);
        GameManager.Instance.SFX.setVolume(GameManager.Instance.sfxVolume);
        GameManager.Instance.SFX.start();
        GameManager.Instance.SFX.release();
        int i = 2;
        if (SelectShop == i)
		{
			return;
		}
		switch (SelectShop)
		{
            case 0:
                CharacterButton.GetComponent<Image>().sprite = ShopButtonCharacterOff;
                CharacterSlide.gameObject.SetActive(false);
                break;
            case 1:
                TailEffectButton.GetComponent<Image>().sprite = ShopButtonTailEffectOff;
                TailSlide.gameObject.SetActive(false);
                break;
            case 2:
                HitEffectButton.GetComponent<Image>().sprite = ShopButtonHitEffectOff;
                HitSlide.gameObject.SetActive(false);
                break;
            case 3:
                ItemButton.GetComponent<Image>().sprite = ShopButtonItemButtonOff;
                ItemSlide.gameObject.SetActive(false);
                break;
        }


        SelectShop = i;
        HitEffectButton.GetComponent<Image>().sprite = ShopButtonHitEffectOn;
        ShopPageText.text = "Hit Effect";
        HitSlide.gameObject.SetActive(true);
    }

    IEnumerator ShowComboPoint()
    {
        yield return new WaitForSeconds(1.0f);
        // Reads the balance straight from PlayerPrefs, so purchases show on the label after the
        // delay.
        ComboPoint.text = "Combo Point : " + PlayerPrefs.GetInt("ComboPoint");
    }
}
