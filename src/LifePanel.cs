/*
 * Shows remaining lives as icons of the chosen character, with only the first life icons active.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifePanel : MonoBehaviour
{
    public GameObject[] icons;

    private void Awake()
    {
        for(int i=0;i<icons.Length; ++i)
        {
            icons[i].GetComponent<Image>().sprite = GameManager.Instance.Characters[GameManager.Instance.character];
        }
    }

    public void UpdateLife(int life)
    {
        for(int i=0;i<icons.Length; ++i)
        {
            // For example, life 2 with four icons keeps icons 0 and 1 and hides 2 and 3; zero or
            // negative life hides them all.
            if (i < life)
            {
                icons[i].SetActive(true);
            }
            else
            {
                icons[i].SetActive(false);
            }
        }
    }
}
