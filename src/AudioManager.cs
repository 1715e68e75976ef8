using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's named sounds (footFall, landingDoof, painSound, painSound2, kneeCrunch). Each sound
/// gets its own AudioSource, so modulatePitch changes that sound only.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] sounds = new Sound[0];
    public float pitchLow = 0.8f;
    public float pitchHigh = 1.2f;

    Dictionary<string, AudioSource> sources;

    void Awake()
    {
        // Last Awake wins, like CharController, which plays these sounds.
        instance = this;
        LoadSounds();
    }

    /// <summary>
    /// One AudioSource per named sound, shared with HagsAudioManager.
    /// </summary>
    protected void LoadSounds()
    {
        sources = new Dictionary<string, AudioSource>();
        foreach (Sound sound in sounds)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.clip = sound.clip;
            source.volume = sound.volume;
            source.playOnAwake = false;
            sources[sound.name] = source;
        }
    }

    public void Play(string name)
    {
        AudioSource source;
        if (!sources.TryGetValue(name, out source))
        {
            Debug.Log(GetType().Name + ": no sound named " + name);
            return;
        }
        source.Play();
    }

    /// <summary>
    /// Picks a new random pitch between pitchLow and pitchHigh for the next play, so repeated
    /// footsteps do not sound the same.
    /// </summary>
    public void modulatePitch(string name)
    {
        AudioSource source;
        if (sources.TryGetValue(name, out source))
        {
            source.pitch = Random.Range(pitchLow, pitchHigh);
        }
    }
}

/// <summary>
/// Serializable so each AudioManager entry shows in the Inspector as a name, a clip and a volume.
/// </summary>
[System.Serializable]
public class Sound
{
    public string name;
    public AudioClip clip;
    public float volume = 1f;
}
