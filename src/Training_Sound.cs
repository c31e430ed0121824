/*
 * On Awake, caches the AudioSource from the GameObject named SoundManager.
 */
using UnityEngine;
public class Training_Sound : MonoBehaviour
{
    AudioSource training_bg;
    void Awake()
    {
        training_bg = GameObject.Find("SoundManager").GetComponent<AudioSource>();
    }
}
