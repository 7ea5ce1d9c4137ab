/*
 * Keeps one persistent audio player reachable through the static instance. Later copies destroy
 * themselves, and the survivor plays one-shot result clips and a repeated spawn sound whose pitch
 * climbs.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    [SerializeField] AudioSource SFX, spawnAudio;
    [Header("Clips")]
    [SerializeField] AudioClip wonSound;
    [SerializeField] AudioClip lostSound;
    [SerializeField] AudioClip stageCompleteSound;
    [SerializeField] AudioClip lostCandySound;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Spawn()
    {
        spawnAudio.Play();
        // Pitch rises by 0.05 per spawn and stops climbing once it reaches 3, which takes about 40
        // spawns starting from 1; StopSpawn resets it to 1.
        if (spawnAudio.pitch < 3)
            spawnAudio.pitch += 0.05f;
    }

    public void StopSpawn()
    {
        spawnAudio.pitch = 1f;
    }

    public void Won()
    {
        SFX.PlayOneShot(wonSound);
    }

    public void Lost()
    {
        SFX.PlayOneShot(lostSound);
    }

    public void StageComplete()
    {
        SFX.PlayOneShot(stageCompleteSound);
    }

    public void LostCandy()
    {
        SFX.PlayOneShot(lostCandySound);
    }
}
