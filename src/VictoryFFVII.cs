/*
 * Once transition becomes active, swaps the music to the Victory clip. The clip check keeps the
 * music from restarting every frame.
 */
using UnityEngine;

public class VictoryFFVII : MonoBehaviour
{
    public GameObject transition;
    public AudioSource Music;
    public AudioClip Victory;

    // Update is called once per frame
    void Update()
    {
        if(transition.activeInHierarchy && Music.clip != Victory)
        {
            Music.Stop();
            Music.clip = Victory;
            Music.Play();
        }
    }
}
