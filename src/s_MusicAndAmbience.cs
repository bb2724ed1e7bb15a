using UnityEngine;

public class s_MusicAndAmbience : MonoBehaviour
{
    public static s_MusicAndAmbience instance = null;

    public AudioSource[] tracks;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Plays the track that the level names for the current difficulty, and no other.
    /// </summary>
    public void StartPlaying()
    {
        int lTrack = s_Level.instance.music[s_Player.saveData.difficulty];
        for (int i = 0; i < tracks.Length; i++)
        {
            if (i == lTrack)
                tracks[i].Play();
            else
                tracks[i].Stop();
        }
    }
}
