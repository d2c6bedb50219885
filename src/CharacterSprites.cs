/*
 * At start, shows the character chosen in GameManager by using its character field as an index
 * into Characters.
 */
using UnityEngine;

public class CharacterSprites : MonoBehaviour
{
    private SpriteRenderer sprite;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        sprite.sprite = GameManager.Instance.Characters[GameManager.Instance.character];
    }

    void Update()
    {
    }
}
