/*
 * Runs the character page of the shop. PlayerPrefs holds ownership under "SoldCharacter" plus the
 * index (1 means owned), the equipped index under "Character" and the balance under "ComboPoint".
 * Start sets each price label from saved state and Update colors the labels. Each button calls
 * SelectCharacter with its index and price, which either equips, buys or plays a fail sound, then
 * saves. Sounds come from the ShopControll on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using FMOD.Studio;
using FMODUnity;

public class ShopCharaters : MonoBehaviour{
    ShopControll shopControll;
	public Text[] CharacterPrices;
    
	void Start () {
        shopControll = gameObject.GetComponent<ShopControll>();
        for (int k = 0; k < CharacterPrices.Length; k++)
			{
                string key = "SoldCharacter" + k.ToString();
				if (PlayerPrefs.GetInt(key) == 1)
				{
                    
					CharacterPrices[k].text = "Sold";
				}
				// Checked after Sold, so the equipped character shows Using. Unset keys read as 0,
				// so with no saved choice index 0 is marked Using.
				if (PlayerPrefs.GetInt("Character") == k)
				{
                    
					CharacterPrices[k].text = "Using";
					GameManager.Instance.character = PlayerPrefs.GetInt("Character");
				}
			}
		PlayerPrefs.Save();
    }

    private void Update()
    {
                // Using labels turn red and Sold labels blue; price labels keep their own color.
                for (int k = 0; k < CharacterPrices.Length; k++)
                {
                    
                if (CharacterPrices[k].text == "Using")
                    {
                        CharacterPrices[k].color = new Color(1f, 0f, 0f);

                    }
                else if (CharacterPrices[k].text == "Sold")
                    {
                        CharacterPrices[k].color = new Color(0f, 0f, 1f);
                    }
                
                }
    }

    /// <summary>
    /// Each button passes its index and price. The index must lie within CharacterPrices.
    /// </summary>
    public void SelectCharacter0()
	{
        SelectCharacter(0, 0);
    }

	public void SelectCharacter1()
	{
        SelectCharacter(1, 200);
	}

	public void SelectCharacter2()
	{
        SelectCharacter(2, 200);
	}

	public void SelectCharacter3()
	{
        SelectCharacter(3, 200);
	}

	public void SelectCharacter4()
	{
        SelectCharacter(4, 300);
	}

	public void SelectCharacter5()
	{
        SelectCharacter(5, 300);
	}

	public void SelectCharacter6()
	{
        SelectCharacter(6, 300);
	}

	public void SelectCharacter7()
	{
        SelectCharacter(7, 500);
	}

	public void SelectCharacter8()
	{
        SelectCharacter(8, 500);
	}

	public void SelectCharacter9()
	{
        SelectCharacter(9, 500);
	}

	public void SelectCharacter10()
	{
        SelectCharacter(10, 700);
	}

	public void SelectCharacter11()
	{
        SelectCharacter(11, 700);
	}

	public void SelectCharacter12()
	{
        SelectCharacter(12, 700);
	}

	public void SelectCharacter13()
	{
        SelectCharacter(13, 1000);
	}

	public void SelectCharacter14()
	{
        SelectCharacter(14, 1000);
	}

	public void SelectCharacter15()
	{
        SelectCharacter(15, 1000);
	}

    public void SelectCharacter16()
	{
        SelectCharacter(16, 1200);
    }

    public void SelectCharacter17()
    {
    	SelectCharacter(17, 1500);
    }

    public void SelectCharacter18()
    {
    	SelectCharacter(18, 1500);
    }

    public void SelectCharacter19()
    {
    	SelectCharacter(19, 1500);
    }



    /// <summary>
    /// An owned character is equipped. An unowned one is only bought, so a second tap is needed to
    /// equip it. If neither applies, the fail sound plays.
    /// </summary>
    public void SelectCharacter(int i, int p)
    {
        string key = "SoldCharacter" + i.ToString();
		if (PlayerPrefs.GetInt(key) == 1)
		{
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(shopControll.UsingSound);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
			// The old choice is relabelled before the new one, so picking the character already in
			// use still ends as Using.
			CharacterPrices[PlayerPrefs.GetInt("Character")].text = "Sold";
			CharacterPrices[i].text = "Using";
			PlayerPrefs.SetInt("Character", i);
            GameManager.Instance.character = PlayerPrefs.GetInt("Character");
			Debug.Log("캐릭터 번호 : " + GameManager.Instance.character);
			Debug.Log("장착했습니다 : " + CharacterPrices[i].text);
		}
		else if (PlayerPrefs.GetInt(key) == 0 && PlayerPrefs.GetInt("ComboPoint") > p)
		{
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(shopControll.PurchaseSound);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
            PlayerPrefs.SetInt(key, 1);
			PlayerPrefs.SetInt("ComboPoint", PlayerPrefs.GetInt("ComboPoint") - p);
			CharacterPrices[i].text = "Sold";
			Debug.Log("구매했습니다 : " + CharacterPrices[i].text);



            Social.ReportProgress("ACHIEVEMENT_PURCHASE_ID", 100.0f, (bool success) => { });//상품구입

		}
		else
		{
            GameManager.Instance.SFX = RuntimeManager.CreateInstance(shopControll.FailPurchaseSound);
            GameManager.Instance.SFX.start();
            GameManager.Instance.SFX.release();
		}

		// Writes all pending PlayerPrefs changes to disk.
		PlayerPrefs.Save();
	}
}
