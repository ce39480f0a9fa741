// Stand-in for the Unity engine: UI components, canvas, camera, sprites and text layout.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Vector2 pivot { get; }
        public Rect rect { get; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    public static class Canvas
    {
        /// <summary>Layout is computed when read (see TextGenerator), so there is nothing left to update.</summary>
        public static void ForceUpdateCanvases() { }
    }

    public class Camera : Behaviour
    {
        /// <summary>Width over height of a 1080x1920 phone.</summary>
        public float aspect => 1080f / 1920f;

        public static Camera main { get; } = new Camera();
    }

    public struct UILineInfo
    {
        public int startCharIdx;
    }

    /// <summary>Lays text out in lines of at most CharactersPerLine characters, breaking at spaces and at '\n'.</summary>
    public class TextGenerator
    {
        public const int CharactersPerLine = 30;

        public IList<UILineInfo> lines { get; } = new List<UILineInfo>();

        internal TextGenerator(string text)
        {
            int start = 0, lastSpace = -1;
            lines.Add(new UILineInfo());
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n') start = i + 1;
                else if (text[i] == ' ') { lastSpace = i; continue; }
                else if (i - start >= CharactersPerLine) start = lastSpace >= start ? lastSpace + 1 : i;
                else continue;
                lines.Add(new UILineInfo { startCharIdx = start });
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public TextGenerator cachedTextGenerator => new TextGenerator(text ?? "");
    }

    public class Button : MonoBehaviour { }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
        public TouchScreenKeyboardType keyboardType { get; set; }
    }

    public class LayoutGroup : MonoBehaviour { }

    public class VerticalLayoutGroup : LayoutGroup { }

    public class ScrollRect : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>Nothing reads the selection: nothing is drawn and no keyboard opens.</summary>
        public void SetSelectedGameObject(GameObject selected, object pointer) { }
    }
}
