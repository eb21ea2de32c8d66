/*
 * Advances the attached ParticleSystem by real elapsed time each frame, so it keeps playing when
 * Time.timeScale is zero.
 */
using UnityEngine;

public class ParticleAnim : MonoBehaviour {
	double lastTime;
	ParticleSystem particle;

	void Awake ()
	{
		particle = GetComponent<ParticleSystem>();
	}

	void Start ()
	{
		lastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        particle.Simulate(deltaTime, false, false);
		lastTime = Time.realtimeSinceStartup;
	}
}
