/*
 * Runs the tail-effect shop from PlayerPrefs: "SoldTail" plus the index marks an item owned,
 * "Tail" holds the equipped index, and "ComboPoint" is the balance spent on purchases. Start sets
 * each label to Sold or Using and copies the equipped index into GameManager, Update keeps Using
 * labels red and Sold labels blue, and each button passes its index and price to SelectTailEffect.
 * Item 0 is priced 0 and items 1–10 cost 1000 each.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTailEffects : MonoBehaviour
{
    ShopControll shopControll;

    /// <summary>
    /// One label per tail effect, in effect-number order. SelectTailEffect writes into it by index,
    /// including the stored "Tail" index.
    /// </summary>
    public Text[] TailEffectPrices;

    // Use this for initialization
    void Start () {

        shopControll = gameObject.GetComponent<ShopControll> ();

        for (int i = 0; i < TailEffectPrices.Length; i++) {

          string str = "SoldTail" + i;

          // A missing key reads as 0, so unbought items stay unlabeled. A save with no "Tail" key
          // equips item 0 in the check below.
          if (PlayerPrefs.GetInt (str) == 1)
          {
              TailEffectPrices[i].text = "Sold";
          }

          // Checked second so that an owned, equipped item shows Using rather than Sold.
          if (PlayerPrefs.GetInt("Tail") == i)
          {
              TailEffectPrices[i].text = "Using";
              GameManager.Instance.taileffect = PlayerPrefs.GetInt("Tail");
          }

      //   사용 중이면 빨강  //   구매 했으면 파랑 //   숫자만
    if (TailEffectPrices[i].text == "Using")
            TailEffectPrices[i].color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);

    else if (TailEffectPrices[i].text == "Sold")
            TailEffectPrices[i].color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        }

        PlayerPrefs.Save ();
    }
    // Update is called once per frame
    void Update()
    {
    // Only labels reading Using or Sold are recolored. Price labels keep their own color.
    for( int i = 0; i < TailEffectPrices.Length; i++)
      {
  //   사용 중이면 빨강
        if (TailEffectPrices[i].text == "Using")
                TailEffectPrices[i].color = new Color(255.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
   // 구매 했으면 파랑
        else if (TailEffectPrices[i].text == "Sold")
                TailEffectPrices[i].color = new Color(0.0f / 255.0f, 0.0f / 255.0f, 255.0f / 255.0f);
        }
    }

    public void ShopTailEffect0()
    {
      SelectTailEffect (0,0);
    }
    public void ShopTailEffect1()
    {
      SelectTailEffect (1,1000);
    }
    public void ShopTailEffect2()
    {
      SelectTailEffect (2,1000);
    }
    public void ShopTailEffect3()
    {
      SelectTailEffect (3,1000);
    }
    public void ShopTailEffect4()
    {
      SelectTailEffect (4,1000);
    }
    public void ShopTailEffect5()
    {
      SelectTailEffect (5,1000);
    }
    public void ShopTailEffect6()
    {
      SelectTailEffect (6,1000);
    }
    public void ShopTailEffect7()
    {
      SelectTailEffect (7,1000);
    }
    public void ShopTailEffect8()
    {
      SelectTailEffect (8,1000);
    }
    public void ShopTailEffect9()
    {
      SelectTailEffect (9,1000);
    }
    public void ShopTailEffect10()
    {
      SelectTailEffect (10,1000);
    }

    /// <summary>
    /// A click on an owned item equips it; a click on an unowned item only buys it, and a later
    /// click equips it.
    /// </summary>
    public void SelectTailEffect(int num, int price)
    {
        string str = "SoldTail" + num;

        if (PlayerPrefs.GetInt (str) == 1)
        {
            // Released straight after start, so FMOD destroys the instance when the sound
            // finishes.
            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.UsingSound);
            GameManager.Instance.SFX.start ();
            GameManager.Instance.SFX.release ();

            // Clearing the previous label first means re-selecting the equipped item ends with it
            // still Using.
            TailEffectPrices [PlayerPrefs.GetInt ("Tail")].text = "Sold";
            TailEffectPrices [num].text = "Using";

            PlayerPrefs.SetInt ("Tail", num);
            GameManager.Instance.taileffect = PlayerPrefs.GetInt ("Tail");

            Debug.Log ("꼬리 이펙트 번호 : " + GameManager.Instance.taileffect);

            Debug.Log ("장착했습니다 : " + TailEffectPrices [num].text);
        }
        else if (PlayerPrefs.GetInt (str) == 0 && PlayerPrefs.GetInt ("ComboPoint") > price)
        {
            // Only an unowned item with a balance strictly greater than its price gets here. 1000
            // points cannot buy a 1000-point tail, and the free item 0 still needs one point.
            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.PurchaseSound);
            GameManager.Instance.SFX.start ();
            GameManager.Instance.SFX.release ();

            PlayerPrefs.SetInt (str, 1);

            // 구매하면 콤보점수 감소.
            PlayerPrefs.SetInt ("ComboPoint", PlayerPrefs.GetInt ("ComboPoint") - price);

            TailEffectPrices [num].text = "Sold";

            Debug.Log ("구매했습니다 : " + TailEffectPrices [num].text);
        }
        else
        {
            GameManager.Instance.SFX = FMODUnity.RuntimeManager.CreateInstance (shopControll.FailPurchaseSound);
            GameManager.Instance.SFX.start ();
            GameManager.Instance.SFX.release ();
        }

        // Saves on every branch.
        PlayerPrefs.Save ();
      }
}
