/*
 * Plays the draw screen's sound. The screen track and the draw track each have their own source
 * and are switched on and off separately, and one effect source plays the rare-card and
 * card-appearance clips.
 */
using UnityEngine;

//가챠 화면 사운드. 씬의 SoundManager_Gotche 오브젝트에 붙어 있다.
public class SoundManager_Gotcha : MonoBehaviour
{
    public AudioSource BGM;             //화면 배경음
    public AudioSource GotchaBGM;       //가챠 연출 배경음
    public AudioSource Effect;          //효과음
    public AudioClip CharRare;          //레어 카드 연출 효과음
    public AudioClip CharShow;          //카드 등장 효과음

    public void BGM_On()
    {
        // The check keeps a call made while the track plays from restarting it from the beginning.
        if (!BGM.isPlaying)
        {
            BGM.Play();
        }
    }

    public void BGM_Off()
    {
        BGM.Stop();
    }

    public void GotchaBGM_On()
    {
        if (!GotchaBGM.isPlaying)
        {
            GotchaBGM.Play();
        }
    }

    public void GotchaBGM_Off()
    {
        GotchaBGM.Stop();
    }

    public void CharRareSound()
    {
        Effect.PlayOneShot(CharRare);
    }

    public void CharShowSound()
    {
        Effect.PlayOneShot(CharShow);
    }
}
