/*
 * Rotates the title stage at a speed that grows by accel per second, with the speed capped at 80
 * before each frame's increment.
 */
using UnityEngine;

public class TitleStageMove : MonoBehaviour
{
	public float rotatespeed;
	public float accel;


	//加速度実装
	public float acceleration;

	private float currentSpeed = 0.0f;
	private float targetSpeed = 0.0f;
	void Start()
	{

	}

	void Update()
	{
		if (rotatespeed > 80.0f)
		{
			rotatespeed = 80.0f;
		}
		rotatespeed += accel * Time.deltaTime;
		targetSpeed = rotatespeed;
		currentSpeed = IncrementTowards(currentSpeed, targetSpeed, acceleration);
		transform.Rotate(0, 0, rotatespeed * Time.deltaTime);
	}

	//計算式
	private float IncrementTowards(float n, float target, float a)
	{
		if (n == target)
		{
			return n;
		}
		else
		{
			float dir = Mathf.Sign(target - n);
			// For example, n 0, target 10, a 5 and deltaTime 0.5 gives 2.5; a step past 10 returns
			// 10.
			n += a * Time.deltaTime * dir;
			return (dir == Mathf.Sign(target - n)) ? n : target;
		}
	}
}
