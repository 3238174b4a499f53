/*
 * Helpers for names and UI text: bumping the trailing number on a name, cutting a UI Text string
 * down with an ellipsis so it fits its rect, and choosing a fallback for null or empty strings.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Robo
{
    public static class StringUtil
    {
        /// <summary>
        /// Increments the name at the end.
        /// </summary>
        static public string IncrementName(string inName, char inSpaceChar = ' ')
        {
            // Uses TryParseIntAtEnd to find the trailing digits and replaces them with the next
            // number; without them it appends the space character and "1". Examples: "Robot 3"
            // gives "Robot 4", "Robot 09" gives "Robot 10", "Robot" gives "Robot 1".
            string countStr;
            int currentCount, charCount;
            if (TryParseIntAtEnd(inName, out currentCount, out charCount))
                countStr = (currentCount + 1).ToString();
            else
            {
                countStr = string.Format("{0}1", inSpaceChar);
                // Reset because TryParseIntAtEnd leaves its digit count set when the digits fail
                // to parse, and nothing may then be cut from the name.
                charCount = 0;
            }

            return inName.Substring(0, inName.Length - charCount) + countStr;
        }

        static public bool TryParseIntAtEnd(string inString, out int outInt, out int outCharCount)
        {
            // Counts characters from the end while char.IsNumber holds; an empty string or one
            // ending in a non-digit gives zero and returns false with both outputs zero.
            int charCount = 0;
            for(int i = inString.Length - 1; i >= 0; --i)
            {
                char c = inString[i];
                if (!char.IsNumber(c))
                    break;
                ++charCount;
            }

            if (charCount > 0)
            {
                outCharCount = charCount;
                // Parsing can still fail, for example on a run of digits too long for an int, in
                // which case outCharCount keeps the run length.
                return int.TryParse(inString.Substring(inString.Length - charCount), out outInt);
            }

            outInt = 0;
            outCharCount = 0;
            return false;
        }

        static private readonly string k_Ellipsis = "…";
        static public string GetTruncatedText(this Text inText, string inString)
        {
            if (string.IsNullOrEmpty(inString))
                return inString;

            // Lays out the whole string on one unwrapped line with the Text's own settings, then
            // compares its width, scaled by pixelsPerUnit, with the rect width.
            Vector2 bounds = inText.rectTransform.rect.size;

            TextGenerationSettings textGenSettings = inText.GetGenerationSettings(bounds);
            textGenSettings.updateBounds = true;
            textGenSettings.generateOutOfBounds = true;
            textGenSettings.horizontalOverflow = HorizontalWrapMode.Overflow;
            textGenSettings.verticalOverflow = VerticalWrapMode.Overflow;

            TextGenerator textGen = inText.cachedTextGeneratorForLayout;
            float ellipsesWidth = textGen.GetPreferredWidth(k_Ellipsis, textGenSettings);
            textGen.PopulateWithErrors(inString, textGenSettings, inText.gameObject);

            Rect rectExtents = textGen.rectExtents;

            float scale = 1.0f / inText.pixelsPerUnit;

            if (rectExtents.width * scale <= bounds.x)
            {
                return inString;
            }
            else
            {
                int i = 0;
                var characters = textGen.characters;

                float baseLineX = characters[0].cursorPos.x;
                // Counts how many leading characters fit together with the ellipsis, measuring
                // each from the first character's x position; the string is cut there, trailing
                // whitespace trimmed, and the ellipsis appended.
                for (; i < characters.Count && (characters[i].cursorPos.x - baseLineX + characters[i].charWidth + ellipsesWidth) * scale < bounds.x; ++i) { }

                return inString.Substring(0, i).TrimEnd() + k_Ellipsis;
            }
        }

        static public void SetTruncatedText(this Text inText, string inString)
        {
            inText.text = GetTruncatedText(inText, inString);
        }

        static public void SetTruncatedText(this InputField inField, string inString)
        {
            inField.text = GetTruncatedText(inField.textComponent, inString);
        }

        /// <summary>
        /// Returns alternative for null or "", otherwise the value itself.
        /// </summary>
        static public string ifNullOrEmpty(this string value, string alternative) {
            if (!string.IsNullOrEmpty(value)) {
                return value;
            }
            return alternative;
        }
    }   
}
