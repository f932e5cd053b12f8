/*
 * Stand-in for Unity's UI components: Image, Text and InputField. They hold what the scripts set;
 * the host prints them. Text typed by the host goes to the InputField that was last activated.
 */
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public Transform rectTransform => transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class InputField : MonoBehaviour
    {
        internal static InputField focused;
        string value = "";

        public Text textComponent;

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                if (textComponent) textComponent.text = value;
            }
        }

        public void Select() => focused = this;

        public void ActivateInputField() => focused = this;
    }
}
