// Stand-in for the Unity engine: sound and UI text. A source that plays prints which clip it plays.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine(gameObject.name + " plays " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
