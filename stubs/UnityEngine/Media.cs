// Stand-in for Unity (UnityEngine): animators, sound, textures, sprites and Resources. Nothing is
// drawn or heard: Animator records the state played and AudioSource reports the clip's name.
using System.IO;
using StbImageSharp;

namespace UnityEngine {

    public class Animator : MonoBehaviour {
        /// <summary>The stand-in's own: the state last played, for example/ to read.</summary>
        public string state { get; private set; }

        public void Play(string stateName) {
            state = stateName;
        }
    }

    public class AudioClip : Object {
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public class AudioSource : MonoBehaviour {
        public void PlayOneShot(AudioClip clip) {
            if (AudioListener.volume != 0) {
                StandIn.Report("sound " + clip.name);
            }
        }
    }

    public class Texture2D : Object {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }

        /// <summary>Decodes a PNG or JPEG and takes its size.</summary>
        public bool LoadImage(byte[] data) {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            return true;
        }
    }

    public class Sprite : Object {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public static class Resources {
        /// <summary>Loads the image at Resources/PATH.* beside the game into a sprite, or null.</summary>
        public static T Load<T>(string path) where T : Object {
            string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0 || typeof(T) != typeof(Sprite)) {
                return null;
            }
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(File.ReadAllBytes(files[0]));
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = Path.GetFileName(path);
            return sprite as T;
        }
    }

    /// <summary>Reads the file at once; only the Android branches use it.</summary>
    public class WWW {
        readonly byte[] bytes;

        public WWW(string url) {
            bytes = File.ReadAllBytes(url);
        }

        public bool isDone {
            get { return true; }
        }

        public string text {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }

        public Texture2D texture {
            get {
                Texture2D loaded = new Texture2D(2, 2);
                loaded.LoadImage(bytes);
                return loaded;
            }
        }
    }
}
