/*
 * Plays the click sound held in buttonClick each time playSound is called.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource buttonClick;

    public void playSound()
    {
        buttonClick.Play();
    }
}
