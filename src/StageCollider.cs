/*
 * While the main camera's TimeManager reports started, spins the stage, switches its speed each
 * frame the character's combo is a positive multiple of three, and destroys the stage when
 * hitcount equals hp.
 */
using UnityEngine;

public class StageCollider : MonoBehaviour
{
	public Move chara;
	public int hp;
	public float rotatespeed;
	public float returnspeed;
	float baserotate;
	float basereturn;
	float temp;
	bool change;

	void Start()
	{
		change = false;
		baserotate = rotatespeed;
		basereturn = returnspeed;
	}

	void Update()
	{
		//時間計測の実装
		if (Camera.main.GetComponent<TimeManager>().GetStart())
		{
			transform.Rotate(0, 0, rotatespeed * Time.deltaTime);

			if (chara.GetCombo() >= 1)
			{
				if (chara.GetCombo() % 3 == 0)
				{
					change = true;
				}
			}
			else if (chara.GetCombo() == 0)
			{
				// A combo of zero restores the speed set in the Inspector.
				rotatespeed = baserotate;
			}

			if (change)
			{
				// temp starts at 0, so the first switch picks returnspeed, and later switches pick
				// it again while it is not negative.
				if (temp >= 0)
				{
					temp = basereturn;
				}
				else
				{
					temp = baserotate;
				}
				rotatespeed = temp;
				Debug.Log(temp);
				change = false;
			}

			if (hp == chara.hitcount)
			{
				GameObject.Destroy(gameObject);
			}
		}
	}
}
