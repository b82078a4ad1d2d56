// Stand-in for Unity's video playback (UnityEngine.Video): a player keeps its clip and whether it plays, and
// prints the clip it starts. Not Unity's code.
using System;

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"[video] {name} plays {(clip == null ? "nothing" : clip.name)}");
        }

        public void Stop() => isPlaying = false;
    }
}
