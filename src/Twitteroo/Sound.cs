using System.Media;

namespace ObraRo.Twitteroo {
  /// <summary>
  /// Plays the alert sounds.
  /// </summary>
  public class Sound {
    public static void Play(string file) {
      // SoundPlayer.Play plays on another thread, so this returns before the sound finishes.
      new SoundPlayer(file).Play();
    }
  }
}
