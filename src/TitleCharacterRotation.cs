/*
 * Spins the object around z at rotate degrees per second.
 */
using UnityEngine;

public class TitleCharacterRotation : MonoBehaviour
{
	public float rotate;

	void Start()
	{

	}

	void Update()
	{
		transform.Rotate(0, 0, rotate * Time.deltaTime);
	}
}
