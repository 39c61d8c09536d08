// Stand-in for the Unity engine (UnityEngine): the built-in components the scripts use, each only
// recording what it was told (nothing is drawn or heard).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1080;
        public int pixelHeight = 1920;

        /// <summary>The camera on "Main Camera".</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.Find("Main Camera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float unit = orthographicSize / (pixelHeight / 2f);
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (screen.x - pixelWidth / 2f) * unit, eye.y + (screen.y - pixelHeight / 2f) * unit, eye.z + screen.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1;
        public float alpha { get { return groupAlpha; } set { groupAlpha = Mathf.Clamp01(value); } }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it was last told to play.</summary>
        public string state { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { state = stateName; }

        public void Update(float deltaTime) { }
    }

    public class AudioSource : Behaviour
    {
        private float sourceVolume = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The clip of the last PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }

        public float volume { get { return sourceVolume; } set { sourceVolume = Mathf.Clamp01(value); } }

        public void Play() { isPlaying = clip != null; }

        public void PlayOneShot(AudioClip shot, float volumeScale) { lastOneShot = shot; }
    }
}
