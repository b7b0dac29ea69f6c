// Stand-in for Unity's UI (UnityEngine.UI): components that hold what would be drawn.
namespace UnityEngine.UI {

    public class Text : MonoBehaviour {
        public string text = "";
        public Color color = Color.white;
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>Sizes the RectTransform to the sprite's pixels.</summary>
        public void SetNativeSize() {
            if (sprite != null) {
                ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
            }
        }
    }

    public class Button : MonoBehaviour {
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour {
        public float maxValue = 1;
        public float value;
    }
}
