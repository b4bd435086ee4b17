/*
 * Keeps a particle system animating while Time.timeScale is 0 by measuring unscaled real time
 * between frames and advancing the simulation by that amount.
 */
using UnityEngine;
[RequireComponent(typeof(ParticleSystem))]
public class UnpauseParticleSystem : MonoBehaviour
{
    float _timeAtLastFrame = 0;
    ParticleSystem _particleSystem;
    float _deltaTime;

    public void Awake()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
    }


    public void Update()
    {
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        if (Time.timeScale == 0)
        {
            // Simulate advances without restarting and leaves the system paused, so Play follows
            // it.
            _particleSystem.Simulate(_deltaTime, false, false);
            _particleSystem.Play();
        }
    }
}
