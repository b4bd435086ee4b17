/*
 * Keeps an Animation component busy: whenever nothing is playing, Update has playAnimition pick
 * one of three clips at random.
 */
using UnityEngine;

public class Forg : MonoBehaviour
{
    private Animation animation;
    private const string aniCroak = "croak_01";
    private const string aniHop = "hop_01";
    private const string aniIdle = "idle_01";

    void Awake()
    {
        animation = this.gameObject.GetComponent<Animation>();
    }

    void Update()
    {
        if (animation.isPlaying == false)
        {
            playAnimition();
        }
    }


    void playAnimition()
    {
        // Integer Range excludes 15, so a is 1–14: 1–4 croak, 7–9 hop, and 5, 6 and 10–14 idle,
        // giving odds of 4, 3 and 7 in 14.
        int a = UnityEngine.Random.Range(1, 15);
        if (a < 5)
        {
            animation.Play(aniCroak);
        }
        else if (a > 6 && a < 10)
        {
            animation.Play(aniHop);
        }

        else
        {
            animation.Play(aniIdle);
        }

    }


}
