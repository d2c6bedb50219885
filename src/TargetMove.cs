/*
 * Jitters the object: every changeTime seconds it moves to a random point within shakeAmount of
 * its starting position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetMove : MonoBehaviour
{
	Vector3 originalPos;
	bool target;
	public float shakeAmount = 1.0f;
	public float changeTime = 0.5f;
	void Start()
	{
		originalPos = gameObject.transform.position;
		target = true;
	}

	void Update()
	{
		if (target)
		{
			// Clearing target first keeps only one wait running, and the coroutine sets target
			// again after it moves the object.
			target = false;
			StartCoroutine(TargetPositionSet());
		}
	}

	IEnumerator TargetPositionSet()
	{
		// changeTime秒後にターゲットの位置を変更する
		yield return new WaitForSeconds(changeTime);
		gameObject.transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
		target = true;
	}
}
