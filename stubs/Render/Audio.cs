// Stand-in for Unity's audio: AudioClip (made by AudioClip.Create) and AudioSource, which plays
// nothing but keeps its clip and volume, knows while it is playing and records what it played.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    /// <summary>Plays for the clip's length in real time (a looping clip until stopped); Play on a
    /// paused source resumes it. PlayOneShot plays beside it. isPlaying is true while anything plays
    /// and the source is not paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        /// <summary>Every clip that Play or PlayOneShot started, in order (the host's side).</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();
        // Playback state lives in readonly members, so that a copy made by Instantiate starts silent.
        sealed class Voice { public float position; public bool playing, paused; }
        readonly Voice main = new Voice();
        readonly List<float> shots = new List<float>();

        public bool isPlaying => !main.paused && (main.playing || shots.Count > 0);

        public void Play()
        {
            if (!CanPlay()) return;
            bool resume = main.paused && main.playing;
            main.paused = false;
            if (resume) return;
            main.position = 0f;
            main.playing = clip != null;
            if (main.playing) Played.Add(clip);
        }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            if (!CanPlay()) return;
            shots.Add(clip.length);
            Played.Add(clip);
        }
        public void Stop() { main.playing = false; main.paused = false; main.position = 0f; shots.Clear(); }
        public void Pause() => main.paused = true;
        public void UnPause() => main.paused = false;

        bool CanPlay()
        {
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        void OnDisable() => Stop();

        void EngineUpdate()
        {
            if (main.paused) return;
            float dt = Time.unscaledDeltaTime;
            if (main.playing && clip != null)
            {
                main.position += dt;
                if (main.position >= clip.length)
                {
                    if (loop) main.position = clip.length > 0 ? main.position % clip.length : 0f;
                    else { main.playing = false; main.position = 0f; }
                }
            }
            else main.playing = false;
            for (int i = shots.Count - 1; i >= 0; i--) if ((shots[i] -= dt) <= 0) shots.RemoveAt(i);
        }
    }
}
