// Stand-in for the Unity engine's UI text and its text renderer: a Text element with a rect, and a
// generator that lays text out on one line with a fixed advance per character, so that text can be
// measured and cut.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform
    {
        public Rect rect { get; set; }
    }
}

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }

    public struct TextGenerationSettings
    {
        public Vector2 generationExtents;
        public bool updateBounds;
        public bool generateOutOfBounds;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public class TextGenerator
    {
        /// <summary>
        /// Pixels each character advances the cursor.
        /// </summary>
        public const float k_CharAdvance = 10;

        private readonly List<UICharInfo> m_Characters = new List<UICharInfo>();

        public Rect rectExtents { get; private set; }

        public IList<UICharInfo> characters { get { return m_Characters; } }

        public float GetPreferredWidth(string inText, TextGenerationSettings inSettings)
        {
            return inText.Length * k_CharAdvance;
        }

        public bool PopulateWithErrors(string inText, TextGenerationSettings inSettings, GameObject inContext)
        {
            m_Characters.Clear();
            for (int i = 0; i < inText.Length; ++i)
                m_Characters.Add(new UICharInfo() { cursorPos = new Vector2(i * k_CharAdvance, 0), charWidth = k_CharAdvance });
            rectExtents = new Rect(0, 0, GetPreferredWidth(inText, inSettings), k_CharAdvance);
            return true;
        }
    }

    public class Text
    {
        public string text { get; set; }
        public RectTransform rectTransform { get; } = new RectTransform();
        public float pixelsPerUnit { get; set; } = 1;
        public GameObject gameObject { get; } = new GameObject();
        public TextGenerator cachedTextGeneratorForLayout { get; } = new TextGenerator();

        public TextGenerationSettings GetGenerationSettings(Vector2 inExtents)
        {
            return new TextGenerationSettings() { generationExtents = inExtents };
        }
    }

    public class InputField
    {
        public string text { get; set; }
        public Text textComponent { get; set; } = new Text();
    }
}
