using BeauUtil;
using I2.Loc;
using System.Text.RegularExpressions;

namespace Robo {
	public static class LocalizeUtil {
		/// <summary>
		/// Cleans a string to use as a localization key.
		/// </summary>
		static public string CleanKey(string inCategory, string inKey) {
			// Lowercases and turns separators, with one optional space either side, into a single
			// underscore, so "Red - Blue" becomes "red_blue".
			string key = Regex.Replace(inKey.ToLowerInvariant(), @"( ?[-/,_ ] ?)", "_");
			// Then drops every character that is not a word character.
			key = Regex.Replace(key, @"\W", string.Empty);

			if (!string.IsNullOrEmpty(inCategory)) {
				key = inCategory + '/' + key;
			}

			return key;
		}

		/// <summary>
		/// Registers inText as the first-language text of inKey in the first source and points
		/// inLocalizedText at that key.
		/// </summary>
		static public bool LocalizeString(string inKey, ref string inText, ref LocalizedString inLocalizedText) {
			if (string.IsNullOrEmpty(inKey) || string.IsNullOrEmpty(inText)) {
				return false;
			}

			LocalizationManager.InitializeIfNeeded();
			TermData term = LocalizationManager.Sources[0].GetTermData(inKey);
			// A key already holding different text is skipped by incrementing its name until a
			// free key or one with the same text is found, so existing translations are not
			// overwritten.
			while (term != null && term.Languages[0] != inText) {
				inKey = StringUtil.IncrementName(inKey);
				term = LocalizationManager.Sources[0].GetTermData(inKey);
			}
			// add the term and set the english phrase to be this text
			LocalizationManager.Sources[0].AddTerm(inKey).Languages[0] = inText;


			// null out the string so it won't be used
			inText = null;
			// references inKey
			inLocalizedText.mTerm = inKey;

			return true;
		}

		static public bool ValidateString(string inString, LocalizedString inLocalizedString) {
			bool stringIsEmpty = string.IsNullOrEmpty(inString);
			// Valid when a term is set or there is no raw text to localize.
			return !string.IsNullOrEmpty(inLocalizedString.mTerm) | stringIsEmpty;
		}
	}
}
