using UnityEngine;

/// <summary>
/// Needs a ParticleSystem on this object, and destroys the object once playback stops.
/// </summary>
public class AutoDestroyEffect : MonoBehaviour {

	private ParticleSystem particle;
	
	// Use this for initialization
	void Start()
	{
		particle = GetComponent<ParticleSystem>();
	}

	// Update is called once per frame
	void Update () {
		if (!particle.isPlaying)
		{
			Destroy(gameObject);
		}
	}
}
