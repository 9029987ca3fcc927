using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// The game's clock: pausing stops the frame time.
    /// </summary>
    public class TimeManager
    {
        public static readonly TimeManager Instance = new TimeManager();

        /// <summary>
        /// The time of this frame, 0 while paused.
        /// </summary>
        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        /// <summary>
        /// There is no stage countdown, so ignoreCountDown changes nothing.
        /// </summary>
        public void Pause(bool ignoreCountDown)
        {
            Time.timeScale = 0;
        }

        public void UnPause(bool ignoreCountDown)
        {
            Time.timeScale = 1;
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }
    }
}
