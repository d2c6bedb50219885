/*
 * Swaps this object's UI Image sprite for NextSprite when ChangeImage is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchChangeImage : MonoBehaviour
{
    public Sprite NextSprite;

    SpriteRenderer spriteRenderer;

    void Start()
    {

    }

    public void ChangeImage()
    {
        gameObject.GetComponent<Image>().sprite = NextSprite;
    }
}
