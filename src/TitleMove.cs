/*
 * Drives a title-screen flyer: it ramps up to speed, moves along its own x axis, and on touching a
 * box turns toward the object named mid with random spread. At start it picks a random heading and
 * attaches the chosen tail effect. In ghost mode it copies the character's speed and blinks its
 * sprite during Fog.
 */
using UnityEngine;

public class TitleMove : MonoBehaviour
{
	public GameObject mid;
	Vector3 diff = Vector3.zero;

	//加速度の実装
	public float acceleration;

	private float currentSpeed = 0.0f;
	private float targetSpeed = 0.0f;

	public bool b_ghost;

	public float speed;

	//角度の実装
	float rot_z;
	bool hit;
	int rndRotate;

	public GameObject tail_effect;
	public GameObject hit_effect;
	public GameObject miss_effect;

	bool start;

	GameObject child;

	Move chara;

	//透明化実装
	SpriteRenderer charaSprite;
	public float transSpeed;
	int turn;
	float trans;

	void Start()
	{
		//キャラクターの速度と連動処理
		if (b_ghost)
		{
			// Ghost mode needs an object named Character that has a Move component; speed is
			// copied once here and is not tracked afterward.
			chara = GameObject.Find("Character").GetComponent<Move>();
			speed = chara.speed;

			//透明化処理
			charaSprite = GetComponentInChildren<SpriteRenderer>();
			turn = 0;
			trans = 1.0f;
		}

		mid = GameObject.Find("mid");

		hit = true;

		tail_effect = GameManager.Instance.TailEffects[GameManager.Instance.taileffect];
		hit_effect = GameManager.Instance.HitEffects[GameManager.Instance.hiteffect];

		// The tail effect is created at world x -0.16 and parented to this object, so it follows
		// this object's motion.
		child = Instantiate(tail_effect, new Vector3(-0.16f, transform.position.y, transform.position.z), Quaternion.identity);
		child.transform.parent = GetComponent<TitleMove>().transform;
		child.transform.rotation = Quaternion.Euler(0, 0, 0);
		child.SetActive(true);
		rndRotate = Random.Range(0, 360);
		transform.Rotate(0, 0, rndRotate);
	}

	void Update()
	{
		//加速度実装
		targetSpeed = speed;
		currentSpeed = IncrementTowards(currentSpeed, targetSpeed, acceleration);
		transform.Translate(currentSpeed * Time.deltaTime, 0.0f, 0.0f);

		if (b_ghost)
		{
			//天気変更の実装
			if (chara.controller.weatherState == WeatherState.Fog)
			{
				InvisibleCharacter(charaSprite);
			}
			else
			{
				charaSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		diff = mid.transform.position - transform.position;
		diff.Normalize();
		// Turns the direction to mid into degrees; for example, mid straight above gives Atan2(1,
		// 0), which is 90.
		rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

		if (other.gameObject.tag == "box" && hit)
		{
			// Integer Random.Range excludes the upper bound, so the spread is -40 to 40 degrees.
			int rnd = Random.Range(-40, 41);
			transform.rotation = Quaternion.Euler(0, 0, rot_z + rnd);

			if (hit_effect != null)
			{
				Instantiate(hit_effect, transform.position, Quaternion.identity);
			}

			hit = true;
		}
		return;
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
			n += a * Time.deltaTime * dir;
			// If the step overshoots, the sign of the gap flips and target is returned, so the
			// speed lands exactly on it.
			return (dir == Mathf.Sign(target - n)) ? n : target;
		}
	}

	//キャラクター透過用
	public void InvisibleCharacter(SpriteRenderer s)
	{
		switch (turn)
		{
			case 0:
				trans -= transSpeed * Time.deltaTime;
				s.color = new Color(1.0f, 1.0f, 1.0f, trans);
				if (trans <= 0)
				{
					turn = 1;
				}
				break;
			case 1:
				trans += transSpeed * Time.deltaTime;
				s.color = new Color(1.0f, 1.0f, 1.0f, trans);
				if (trans >= 1)
				{
					turn = 0;
				}
				break;
		}
	}

}
