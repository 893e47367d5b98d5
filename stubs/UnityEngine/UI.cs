// Stand-in for the Unity engine (UI and video), which is not to be had here: see README.md.
namespace UnityEngine.UI
{
    public class CanvasRenderer
    {
        public float alpha = 1f;
        public void SetAlpha(float value) => alpha = value;
    }

    public class Graphic : Behaviour
    {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>Plain: the alpha is reached at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        string value = "";
        public string text
        {
            get => value;
            set
            {
                if (this.value != value) Engine.Show($"text {name}: \"{value}\"");
                this.value = value;
            }
        }
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        float current;
        public float value
        {
            get => current;
            set
            {
                if (current != value) Engine.Show($"slider {name}: {value}");
                current = value;
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>Plays its clip for the clip's length in game time, looping if set.</summary>
    public class VideoPlayer : MonoBehaviour
    {
        VideoClip current;
        double played;
        public bool isLooping;
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }

        public VideoClip clip
        {
            get => current;
            set
            {
                current = value;
                isPrepared = false;
                if (isPlaying) Play(true);
            }
        }

        public void Play() => Play(false);
        public void Stop() => isPlaying = false;
        public void Prepare() => isPrepared = true;

        void Play(bool again)
        {
            if (isPlaying && !again) return;
            isPlaying = isPrepared = true;
            played = 0;
        }

        /// <summary>A clip shows once it has played a frame; one started and stopped at once never did.</summary>
        void Update()
        {
            if (!isPlaying || current == null) return;
            if (played == 0) Engine.Show($"video {name}: {current.name}");
            played += Time.deltaTime;
            if (played < current.length) return;
            if (isLooping) played -= current.length;
            else isPlaying = false;
        }
    }
}
