using System;
using System.IO;
using System.Media;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// 声音提示: plays the wave files of the Sound folder beside the program. A missing file, or a
    /// machine without sound, is silent.
    /// </summary>
    public partial class SoundUtility
    {
        public const string SoundFolder = "Sound";

        private static readonly SoundUtility m_instance = new SoundUtility();

        public static SoundUtility GetInstance()
        {
            return m_instance;
        }

        /// <summary>
        /// Turns every sound off.
        /// </summary>
        public bool IsMute { get; set; }

        public void PlayEntrustSucceed()
        {
            Play("EntrustSucceed.wav");
        }

        public void PlayEntrustFailed()
        {
            Play("EntrustFailed.wav");
        }

        public void PlayTradeSound()
        {
            Play("Trade.wav");
        }

        public void PlayCancelSucceedSound()
        {
            Play("CancelSucceed.wav");
        }

        public void PlayPriceTriggered()
        {
            Play("PriceTriggered.wav");
        }

        private void Play(string fileName)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SoundFolder, fileName);
            if (IsMute || !File.Exists(file))
            {
                return;
            }
            try
            {
                new SoundPlayer(file).Play();
            }
            catch (Exception)
            {
                // No sound device: the prompt stays silent.
            }
        }
    }
}
