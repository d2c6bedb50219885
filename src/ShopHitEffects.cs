/*
 * Runs a shop list of hit effects whose state lives in PlayerPrefs: a per-item owned flag under
 * "SoldHitEffect" plus the index, the equipped index under "HitEffect", and the "ComboPoint"
 * balance that purchases spend. Start labels each price Text as "Sold" or "Using" and copies the
 * equipped index into GameManager, and Update recolors those labels every frame. Each numbered
 * button passes a fixed index and price to SelectHitEffect, which equips an owned item, buys an
 * unowned one, or plays a failure sound. Item 0 costs 0, items 1–5 and 11 cost 1000, and items
 * 6–10 cost 1500.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHitEffects : MonoBehaviour
{
  ShopControll shopControll;
  /// <summary>
  /// Indexed by effect number. Its length sets how many items Start and Update handle, and
  /// SelectHitEffect indexes it directly.
  /// </summary>
  public Text[] HitEffectPrices;

	// Use this for initialization
	void Start () {

    shopControll = gameObject.GetComponent<ShopControll> ();

    for (int i = 0; i < HitEffectPrices.Length; i++) {

      string str = "SoldHitEffect" + i;

      // GetInt returns 0 for a missing key, so an item never bought reads as not owned. On a fresh
      // save the "HitEffect" check below marks item 0 as Using.
      if (PlayerPrefs.GetInt (str) == 1)
      {
          HitEffectPrices[i].text = "Sold";
      }

      // Runs after the Sold check, so the equipped item ends as Using even when its owned flag is
      // set.
      if (PlayerPrefs.GetInt("HitEffect") == i)
      {
          HitEffectPrices[i].text = "Using";
          GameManager.Instance.hiteffect = PlayerPrefs.GetInt("HitEffect");
      }

      //   사용 중이면 빨강  //   구매 했으면 파랑 //   숫자만
      if (HitEffectPrices[i].text == "Using")
          HitEffectPrices[i].color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);

      else if (HitEffectPrices[i].text == "Sold")
          HitEffectPrices[i].color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
    }

    PlayerPrefs.Save ();
  }
    // Update is called once per frame
    void Update()
    {
        // Labels changed by SelectHitEffect get their color here. Labels still showing a price
        // keep whatever color they already have.
        for( int i = 0; i < HitEffectPrices.Length; i++)
        {
  //   사용 중이면 빨강
            if (HitEffectPrices[i].text == "Using")
                HitEffectPrices[i].color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
   // 구매 했으면 파랑
            else if (HitEffectPrices[i].text == "Sold")
                HitEffectPrices[i].color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        }
  }

    public void SelectHitEffect0()
    {
      SelectHitEffect (0,0);
    }
    public void SelectHitEffect1()
    {
      SelectHitEffect (1,1000);
    }
    public void SelectHitEffect2()
    {
      SelectHitEffect (2,1000);
    }
    public void SelectHitEffect3()
    {
      SelectHitEffect (3,1000);
    }
    public void SelectHitEffect4()
    {
      SelectHitEffect (4,1000);
    }
    public void SelectHitEffect5()
    {
      SelectHitEffect (5,1000);
    }
    public void SelectHitEffect6()
    {
      SelectHitEffect (6,1500);
    }
    public void SelectHitEffect7()
    {
      SelectHitEffect (7,1500);
    }
    public void SelectHitEffect8()
    {
      SelectHitEffect (8,1500);
    }
    public void SelectHitEffect9()
    {
      SelectHitEffect (9,1500);
    }
    public void SelectHitEffect10()
    {
      SelectHitEffect (10,1500);
    }
    public void SelectHitEffect11()
    {
      SelectHitEffect (11,1000);
    }

    /// <summary>
    /// Buying does not equip. A second click on the now-owned item takes the first branch and
    /// equips it.
    /// </summary>
    public void SelectHitEffect(int num, int price)
    {
        string str = "SoldHitEffect" + num;

        if (PlayerPrefs.GetInt (str) == 1)
        {
                // The instance is released right after start, so FMOD frees it once playback ends.
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.UsingSound);
                GameManager.Instance.SFX.start ();
                GameManager.Instance.SFX.release ();

                // The old item is set to Sold before the new one is set to Using, so selecting the
                // already-equipped item still leaves it Using.
                HitEffectPrices [PlayerPrefs.GetInt("HitEffect")].text = "Sold";
                HitEffectPrices [num].text = "Using";

                PlayerPrefs.SetInt ("HitEffect", num);
                GameManager.Instance.hiteffect = PlayerPrefs.GetInt ("HitEffect");

                Debug.Log ("히트 이펙트 번호 : " + GameManager.Instance.hiteffect);

                Debug.Log ("장착했습니다 : " + HitEffectPrices [num].text);
        }
        else if( PlayerPrefs.GetInt (str) == 0 && PlayerPrefs.GetInt ("ComboPoint") > price)
        {
                // Reached only for an unowned item when the balance is strictly above the price.
                // With 1000 points, a 1000-point item falls to the failure branch, and even the
                // price-0 item needs at least one point.
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.PurchaseSound);
                GameManager.Instance.SFX.start ();
                GameManager.Instance.SFX.release ();

                PlayerPrefs.SetInt (str, 1);

                PlayerPrefs.SetInt ("ComboPoint", PlayerPrefs.GetInt ("ComboPoint") - price);

                HitEffectPrices [num].text = "Sold";

                Debug.Log ("구매했습니다 : " + HitEffectPrices [num].text);
        }
        else
        {
                GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.FailPurchaseSound);
                GameManager.Instance.SFX.start ();
                GameManager.Instance.SFX.release ();
        }

        // Writes PlayerPrefs to disk after every branch.
        PlayerPrefs.Save ();
    }
}
