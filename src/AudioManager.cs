/*
 * Turns every AudioClip found under the Resources folder AudioPath into its own AudioSource on
 * this object, so a clip's index in the loaded array is the ID that PlayBGM and PlaySE take.
 * LoadResources must run before either play call, because Sources stays null until then.
 */
using UnityEngine;

//BGM・SEの共通処理
public class AudioManager : MonoBehaviour
{
    public string AudioPath;
    public AudioSource[] Sources;

    //Resources/AudioPathの音を名前順に一つずつAudioSourceにする (番号がIDになる)
    public void LoadResources()
    {
        AudioClip[] clips = Resources.LoadAll<AudioClip>(AudioPath);
        Sources = new AudioSource[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            Sources[i] = gameObject.AddComponent<AudioSource>();
            Sources[i].clip = clips[i];
        }
    }

    public void PlayBGM(int id)
    {
        // Stops every source first, SE included, so the new track is the only one playing right
        // after the call.
        StopBGM();
        Sources[id].Play();
    }

    public void StopBGM()
    {
        foreach (AudioSource source in Sources)
        {
            source.Stop();
        }
    }

    public void PlaySE(int id)
    {
        Sources[id].Play();
    }
}
