/*
 * Switches background music on scene changes, playing the game clip for the Game scene and the
 * menu clip for any other scene. Each switch restarts playback from the start of the clip.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip MenuMusic;
    public AudioClip GameMusic;
    private AudioSource mAudioSource;

    void Start() {
        mAudioSource = GetComponent<AudioSource>();
        // The AudioSource is fetched before subscribing, because the handler plays through it.
        GameManager.OnScensChanged += OnScensChanged;
    }

    private void OnScensChanged(Scenes scenes)
    {
        if (scenes == Scenes.Game)
        {
            PlayMusic(GameMusic);
        }
        else
        {
            PlayMusic(MenuMusic);
        }
    }

    void PlayMusic(AudioClip clip) {
        mAudioSource.clip = clip;
        mAudioSource.Play();
    }

}
