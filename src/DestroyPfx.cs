/*
 * Destroys the particle object once its duration plus constant start lifetime have passed.
 */
using UnityEngine;

public class DestroyPfx : MonoBehaviour 
{
	void Start () 
	{
		var ps = GetComponent<ParticleSystem>();
		Destroy (gameObject, ps.main.duration + ps.main.startLifetime.constant);
	}
}
