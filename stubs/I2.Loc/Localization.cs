// Stand-in for the I2 Localization library: language sources holding terms with one text per
// language, and the localized string that the game's assets hold.
using System.Collections.Generic;

namespace I2.Loc
{
    /// <summary>
    /// A reference to a term. As a string it is the term's text in the current (first) language
    /// from the first source that holds the term, or null.
    /// </summary>
    public struct LocalizedString
    {
        public string mTerm;

        public static implicit operator LocalizedString(string inTerm)
        {
            return new LocalizedString() { mTerm = inTerm };
        }

        public static implicit operator string(LocalizedString inString)
        {
            return inString.ToString();
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(mTerm))
                return null;
            foreach (LanguageSourceData source in LocalizationManager.Sources)
            {
                TermData term = source.GetTermData(mTerm);
                if (term != null)
                    return term.Languages[0];
            }
            return null;
        }
    }

    public static class LocalizationManager
    {
        public static List<LanguageSourceData> Sources { get; } = new List<LanguageSourceData>();

        /// <summary>
        /// Adds one source with one language when there is none.
        /// </summary>
        public static void InitializeIfNeeded()
        {
            if (Sources.Count == 0)
                Sources.Add(new LanguageSourceData(1));
        }
    }

    public class LanguageSourceData
    {
        private readonly int m_LanguageCount;
        private readonly Dictionary<string, TermData> m_Terms = new Dictionary<string, TermData>();

        public LanguageSourceData(int inLanguageCount)
        {
            m_LanguageCount = inLanguageCount;
        }

        /// <summary>
        /// Null when the source has no such term.
        /// </summary>
        public TermData GetTermData(string inTerm)
        {
            TermData term;
            m_Terms.TryGetValue(inTerm, out term);
            return term;
        }

        /// <summary>
        /// The existing term, or a new one with no texts.
        /// </summary>
        public TermData AddTerm(string inTerm)
        {
            TermData term = GetTermData(inTerm);
            if (term == null)
                m_Terms.Add(inTerm, term = new TermData() { Languages = new string[m_LanguageCount] });
            return term;
        }
    }

    public class TermData
    {
        public string[] Languages;
    }
}
