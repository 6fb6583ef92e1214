using System.Media;
using System.Reflection;

namespace PelraFen
{
    public class WAVSounds
    {
        /// <summary>
        /// Plays a WAV file embedded in the program under the given name.
        /// </summary>
        public void PlayWavResource(string name)
        {
            SoundPlayer player = new SoundPlayer(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
            player.Play();
        }
    }
}
