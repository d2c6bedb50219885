/*
 * Clones the Pointer object at the world point under each left click or touch start, while time
 * runs at normal scale.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour 
{
    public GameObject Pointer;

    private void Start()
    {
        Pointer.GetComponent<Renderer>().sortingLayerName = "Pointer";
    }

    private void Update() 
    {
        // A timeScale of exactly 1 is required, so no pointer appears while paused.
        if (Input.GetMouseButtonDown(0) && Time.timeScale == 1) 
        {
            Vector2 MousePosition;
            MousePosition.x = Input.mousePosition.x; // Input.mousePosition는 스크린에서 마우스의 좌표입니다
            MousePosition.y = Input.mousePosition.y;

            Vector2 WorldPos = Camera.main.ScreenToWorldPoint(MousePosition);
            Instantiate(Pointer, WorldPos, Quaternion.identity);
            }
    }
}
