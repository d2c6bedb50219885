/*
 * Spins this object around z at rotate degrees per second, and stops the spin once the parent
 * Move's hp, read again about every half second, reads zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterRotation : MonoBehaviour
{
	public float rotate;

	//キャラの母体から実装＆手動で修正.
	private int hp; 

	void Start()
	{
		hp = GetComponentInParent<Move>().hp;
	}

	void Update()
	{
		transform.Rotate(0, 0, rotate * Time.deltaTime);
		StartCoroutine(CheckHP());
		//0.5秒に1回取得
		if (hp == 0)
		{
			rotate = 0;
		}
	}

	IEnumerator CheckHP()
	{
		yield return new WaitForSeconds(0.5f);
		hp = GetComponentInParent<Move>().hp;
	}
}
