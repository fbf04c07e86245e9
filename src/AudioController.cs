using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This audio controller is responsible for playing sounds for the UI mostly
/// Sound effects for the actual game happen in the game itself.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Audio controller's object
    /// </summary>
    public static AudioController obj;

    /// <summary>
    /// Assigns an audio clip to a sound category
    /// </summary>
    [System.Serializable]
    public struct Sound
    {
        public SoundCategory Category;
        public AudioClip Clip;
    }


    /// <summary>
    /// Length of the AudioSources array
    /// Number of available AudioSources
    /// </summary>
    [Header("Settings")]
    public int AudioSourcesNumber = 16;

    /// <summary>
    /// All possible sounds that can be played and assigns it to a category.
    /// </summary>
    [Header("Available sounds")]
    public Sound[] AvailableSounds;

    /// <summary>
    /// A container inside of this game object that holds audio sources
    /// </summary>
    public Transform AudioSourceContainer;

    /// <summary>
    /// Available audio sources to play the sounds on
    /// </summary>
    public AudioSource[] AudioSources;

    /// <summary>
    /// Defined sounds categorized by category
    /// </summary>
    public Dictionary<SoundCategory, List<AudioClip>> Sounds;

    // Use this for initialization
    void Awake()
    {
        // Set in Awake so other scripts can reach obj from their Start.
        obj = this;
    }

    // Use this for initialization
    void Start ()
    {     
		// The "Sounds" dictionary get compiled by combining all of the dictionary sounds into it to make a
        // complete dictionary of audio tracks that can be played.
        // This is because Unity can't serialize dictionaries, so we have to store it in a array of structs
        // and construct it here in code.
        Sounds = new Dictionary<SoundCategory, List<AudioClip>>();
        // Several entries may share a category; each adds one more clip to pick from at random.
        foreach(Sound sound in AvailableSounds)
        {
            if (Sounds.ContainsKey(sound.Category))
            {
                Sounds[sound.Category].Add(sound.Clip);
            }
            else
            {
                Sounds[sound.Category] = new List<AudioClip>();
                Sounds[sound.Category].Add(sound.Clip);
            }
        }

        // Compile Audio source container, by adding the particular amount of AudioSource objects
        // to the container game object
        AudioSources = new AudioSource[AudioSourcesNumber];
        // All sources live on the one container object; the count is fixed here, so changing
        // AudioSourcesNumber later has no effect and will index past the array.
        for (int i = 0; i < AudioSourcesNumber; i++)
        {
            AudioSource audioSource = AudioSourceContainer.gameObject.AddComponent<AudioSource>();
            AudioSources[i] = audioSource;
        }
	}

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Plays an audio file from the specified category whose file path is random.
    /// </summary>
    /// <param name="soundCategory">Audio category to play the sound from</param>
    public void PlaySound(SoundCategory soundCategory)
    {
        // PlaySound before Start has built Sounds will throw, since the dictionary is still null.
        if (Sounds.ContainsKey(soundCategory))
        {
            if(Sounds[soundCategory].Count > 0)
            {
                // Find an audio source that is not playing anything at the time
                AudioSource audioSource = null;
                // The pool is searched in order, so the lowest free source is always reused first.
                for (int i = 0; i < AudioSourcesNumber; i++)
                {
                    if (!AudioSources[i].isPlaying)
                    {
                        audioSource = AudioSources[i];
                        break;
                    }
                }

                // If no available audio sources are found, return
                if (audioSource == null)
                    return;

                // Find a random sound and play it
                audioSource.clip = Sounds[soundCategory][Random.Range(0, Sounds[soundCategory].Count)];
                // Volume is copied at play time; later volume changes reach this source only
                // through the Volume setter.
                audioSource.volume = GameController.obj.Volume;
                audioSource.Play();
            }
        }
    }
}
