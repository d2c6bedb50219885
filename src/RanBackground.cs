/*
 * Sets the background sprite once on Awake. In mode 1 it uses the arcade map number as the index
 * into timeless; otherwise it picks a random entry.
 */
using UnityEngine;

public class RanBackground : MonoBehaviour {
    public Sprite[] timeless;
    SpriteRenderer render;

    public int ran;

    void Awake()
    {
        render = gameObject.GetComponent<SpriteRenderer>();
        if (GameManager.Instance.mode == 1)
        {
            render.sprite = timeless[GameManager.Instance.arcadeMapNum];
        }
        else
        {
            // The integer Range excludes timeless.Length, so any index it returns is valid.
            ran = Random.Range(0, timeless.Length);
            render.sprite = timeless[ran];
        }
    }

    void Start () {

        
	}
}
