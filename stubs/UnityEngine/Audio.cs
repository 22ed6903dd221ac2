// Stand-in for Unity's API (UnityEngine.AudioClip, AudioSource): there is no sound device here, so a
// clip is a blank named asset and playing it writes a line to the log.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) Debug.Log("[sound] " + clip.name);
        }
    }
}
