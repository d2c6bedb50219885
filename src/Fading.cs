using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black panel over the screen on a scene change: -1 fades from black to clear, so the next
/// scene fades in, and 1 from clear to black.
/// </summary>
public class Fading : MonoBehaviour
{
    public Image fadePanel;
    public float fadeSpeed = 0.8f;

    float alpha = 0.0f;
    int fadeDir = -1;

    void Update()
    {
        // Alpha moves by fadeSpeed per second and stays between 0 and 1.
        alpha = Mathf.Clamp01(alpha + fadeDir * fadeSpeed * Time.deltaTime);
        fadePanel.color = new Color(0, 0, 0, alpha);
    }

    public void BeginFade(int direction)
    {
        fadeDir = direction;
        alpha = (direction < 0) ? 1.0f : 0.0f;
    }
}
