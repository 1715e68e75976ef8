using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hag's named sounds (ManiacLaugh...), played by her lift (Hags_Elevator_Control). Each sound
/// gets its own AudioSource, as in the player's AudioManager.
/// </summary>
public class HagsAudioManager : MonoBehaviour
{
    public static HagsAudioManager instance;

    public Sound[] sounds = new Sound[0];

    Dictionary<string, AudioSource> sources;

    void Awake()
    {
        // Last Awake wins, like Hags_Elevator_Control, which plays these sounds.
        instance = this;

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
            Debug.Log("HagsAudioManager: no sound named " + name);
            return;
        }
        source.Play();
    }
}
