/*
 * Exposes the most recently awoken Sound as a static instance; each method plays one of its three
 * assigned audio sources.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public static Sound instance;

    public AudioSource bubble;
    public AudioSource hit;
    public AudioSource death;

    private void Awake()
    {
        instance = this;
    }

    public void Bubble()
    {
        bubble.Play();
    }

    public void Hit()
    {
        hit.Play();
    }

    public void Death()
    {
        death.Play();
    }
}
