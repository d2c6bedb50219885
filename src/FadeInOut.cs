/*
 * Pulses a black Image between opaque and clear, moving alpha by 0.1 every 0.1 seconds and
 * reversing at each end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour
{
	public Image fade;
	float time = 0.0f;
	bool fadeinout;
	float fades = 1.0f;
	
	void Start()
	{

	}

	void Update()
	{
		if (fadeinout)
		{
			FadeOut();
		}
		else
		{
			FadeIn();
		}
	}

	public void FadeIn()
	{
		time += Time.deltaTime;
		// Alpha goes 1.0, 0.9 and on down in steps; once fades is at or below zero, the else
		// branch flips fadeinout so FadeOut runs next.
		if (fades >= 0.0 && time>=0.1f)
		{
			fades -= 0.1f;
			fade.color = new Color(0, 0, 0, fades);
			time = 0.0f;
		}
		else if(fades<=0.0f)
		{
			fadeinout = !fadeinout;
        }
    }

	public void FadeOut()
	{
		time += Time.deltaTime;
		if (fades < 1 && time >= 0.1f)
		{
			fades += 0.1f;
			fade.color = new Color(0, 0, 0, fades);
			time = 0.0f;
		}
		else if (fades >= 1.0f)
		{
			fadeinout = !fadeinout;
		}
    }
}
