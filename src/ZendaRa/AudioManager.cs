using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// There is no sound: the music playing and the last tones are kept so the host can show them.
    /// </summary>
    public class AudioManager
    {
        public static readonly AudioManager Instance = new AudioManager();

        /// <summary>
        /// Null while no music plays.
        /// </summary>
        public MusicType? CurrentMusic { get; private set; }

        /// <summary>
        /// The last eight tones, oldest first.
        /// </summary>
        public readonly Queue<ToneType> LastTones = new Queue<ToneType>();

        public void PlayTone(ToneType tone)
        {
            LastTones.Enqueue(tone);
            if (LastTones.Count > 8)
            {
                LastTones.Dequeue();
            }
        }

        public void PlayMusic(MusicType music)
        {
            CurrentMusic = music;
        }

        public void StopMusic()
        {
            CurrentMusic = null;
        }
    }
}
