/*
 * Plays the game's sound cues through four audio sources and exposes itself through a static
 * instance that Awake sets, so other scripts can call it without holding a reference. Pig clips
 * are picked at random from arrays. The start and wind cues run as coroutines that play one clip,
 * wait, then play another on the wolf source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioClip breathIn;
    public AudioClip breathOut;
    public AudioClip begin;
    public AudioClip endGood;
    public AudioClip endBad;
    public AudioClip[] pigsHurry;
    public AudioClip[] pigsDie;
    public AudioClip wolfWin;
    public AudioSource music;
    public AudioSource pigs;
    public AudioSource wolf;
    public AudioSource story;

    public void Awake()
    {
        instance = this;
    }

    public void Die()
    {
        // Random.Range with int bounds excludes the maximum, so each clip in the array can be
        // picked.
        pigs.clip = pigsDie[Random.Range(0, pigsDie.Length)];
        pigs.Play();
    }

    public void Hurry()
    {
        pigs.clip = pigsHurry[Random.Range(0, pigsHurry.Length)];
        pigs.Play();
    }

    public void GameOver()
    {
        story.clip = endBad;
        story.Play();
        wolf.clip = wolfWin;
        wolf.Play();
    }

    public void GoodEnd()
    {
        story.clip = endGood;
        story.Play();
        wolf.clip = wolfWin;
        wolf.Play();
    }

    public void StartGame()
    {
        // The coroutine is started by name, so the method must keep the name EvilLaught.
        StartCoroutine("EvilLaught");
    }

    private IEnumerator EvilLaught()
    {
        story.clip = begin;
        story.Play();
        yield return new WaitForSeconds(12);
        wolf.clip = wolfWin;
        wolf.Play();
    }
    public void Wolf()
    {
        StartCoroutine("Breath");
    }

    private IEnumerator Breath()
    {
        wolf.clip = breathIn;
        wolf.Play();
        yield return new WaitForSeconds(3);
        wolf.clip = breathOut;
        wolf.Play();
    }
}
