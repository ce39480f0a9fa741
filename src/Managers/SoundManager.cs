using UnityEngine;

namespace QUARENEX.Managers
{
    /// <summary>
    /// Plays music on a looping source and sound effects on a second source; each clip is loaded
    /// from Resources by its name.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        public AudioSource MusicSource;
        public AudioSource SfxSource;

        public void Play(string sfxName)
        {
            SfxSource.clip = Resources.Load<AudioClip>(sfxName);
            SfxSource.Play();
        }

        public void PlayMusic(string musicName)
        {
            MusicSource.clip = Resources.Load<AudioClip>(musicName);
            MusicSource.loop = true;
            MusicSource.Play();
        }

        public void PlayButtonGeneral()
        {
            Play("SFX_button_general");
        }

        public void PlayButtonClose()
        {
            Play("SFX_button_close");
        }

        public void PlayButtonCollect()
        {
            Play("SFX_button_collect");
        }

        /// <summary>
        /// Used while an ad plays; Resume carries on from where both sources stopped.
        /// </summary>
        public void Pause()
        {
            MusicSource.Pause();
            SfxSource.Pause();
        }

        public void Resume()
        {
            MusicSource.UnPause();
            SfxSource.UnPause();
        }
    }
}
