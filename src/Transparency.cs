/*
 * Makes a Text blink white by fading its alpha from 1 to 0 and back at transSize per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class Transparency : MonoBehaviour
{
    public Text text;

    public float transSize;
    
    int turn;

    float trans;

    // Start is called before the first frame update
    void Start()
    {
        turn = 0;
        trans = 1.0f;
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the blink speed follows
    /// the physics rate.
    /// </summary>
    void FixedUpdate()
    {
        Transparence(text);
    }

    public void Transparence(Text t)
    {
        switch (turn)
        {
            case 0:
                trans -= transSize * Time.deltaTime;
                t.color = new Color(1.0f, 1.0f, 1.0f, trans);
                // Alpha can pass slightly below 0 or above 1 before turn flips.
                if (trans <= 0)
                {
                    turn = 1;
                }
                break;
            case 1:
                trans += transSize * Time.deltaTime;
                t.color = new Color(1.0f, 1.0f, 1.0f, trans);
                if (trans >= 1)
                {
                    turn = 0;
                }
                break;
        }
    }
}
