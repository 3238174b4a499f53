/*
 * Turns Unity key codes and modifier masks into display names for hot keys, and fills those names
 * into format strings. A name comes first from a code-to-localized-string map, rebuilt from the
 * Inspector array each time the asset is deserialized, and otherwise from a fixed table of short
 * English labels. Combinations are written as the localized modifier names in a fixed order
 * followed by the key name, separated by spaces, using one static builder shared by every
 * instance. FormatTextWithNames looks each hot key code up in a bindings object and passes the
 * bracketed names to string.Format.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BeauPools;
using I2.Loc;
using UnityEngine;

namespace Robo
{
    /// <summary>
    /// Keycode metadata.
    /// </summary>
    [CreateAssetMenu(menuName = "Robo/Metadata/Key Code Names", fileName = "KeyCodeNames")]
    public class KeyCodeNames : ScriptableObject, ISerializationCallbackReceiver
    {
        // The separating char. Always a Space.
        private const char k_SepChar = ' ';

        #region Inspector

        /// <summary>
        /// One Inspector row pairing a key code with the localized name that overrides its built-in
        /// label.
        /// </summary>
        [Serializable]
        public struct KeyCodeName
        {
            public KeyCode code;
            public LocalizedString name;
        }

        /// <summary>
        /// Source for m_Map; each code may appear at most once, since OnAfterDeserialize adds
        /// entries with Dictionary.Add, which throws on a repeated key.
        /// </summary>
        [SerializeField] private KeyCodeName[] m_Names;
        /// <summary>
        /// Localized labels for the four modifiers, appended by TryAppendModiferName when the
        /// matching flag is set.
        /// </summary>
        [SerializeField] private LocalizedString m_ControlName;
        [SerializeField] private LocalizedString m_CommandName;
        [SerializeField] private LocalizedString m_AltName;
        [SerializeField] private LocalizedString m_ShiftName;

        #endregion // Inspector

        /// <summary>
        /// Runtime lookup rebuilt from m_Names after every deserialization; it is not serialized
        /// itself, so it stays empty until OnAfterDeserialize has run.
        /// </summary>
        private Dictionary<KeyCode, LocalizedString> m_Map = new Dictionary<KeyCode, LocalizedString>();

        #region Get

        /// <summary>
        /// Fallback label table for codes with no localized override. Letters, function keys and
        /// the listed editing keys use the enum name unchanged, so KeyCode.F10 gives "F10"; the
        /// other cases map to a short label or the symbol itself. Any code not listed, such as
        /// joystick buttons or Mouse3 and above, gives an empty string rather than null.
        /// </summary>
        static private string GetRawName(KeyCode inCode)
        {
            switch (inCode)
            {
                case KeyCode.None:
                case KeyCode.Backspace:
                case KeyCode.Clear:
                case KeyCode.Delete:
                case KeyCode.End:
                case KeyCode.Help:
                case KeyCode.Home:
                case KeyCode.Insert:
                case KeyCode.Numlock:
                case KeyCode.CapsLock:
                case KeyCode.Pause:
                case KeyCode.Print:
                case KeyCode.SysReq:
                case KeyCode.Break:
                case KeyCode.Menu:
                case KeyCode.ScrollLock:
                case KeyCode.Space:
                case KeyCode.Tab:
                case KeyCode.A:
                case KeyCode.B:
                case KeyCode.C:
                case KeyCode.D:
                case KeyCode.E:
                case KeyCode.F:
                case KeyCode.G:
                case KeyCode.H:
                case KeyCode.I:
                case KeyCode.J:
                case KeyCode.K:
                case KeyCode.L:
                case KeyCode.M:
                case KeyCode.N:
                case KeyCode.O:
                case KeyCode.P:
                case KeyCode.Q:
                case KeyCode.R:
                case KeyCode.S:
                case KeyCode.T:
                case KeyCode.U:
                case KeyCode.V:
                case KeyCode.W:
                case KeyCode.X:
                case KeyCode.Y:
                case KeyCode.Z:
                case KeyCode.F1:
                case KeyCode.F10:
                case KeyCode.F11:
                case KeyCode.F12:
                case KeyCode.F13:
                case KeyCode.F14:
                case KeyCode.F15:
                case KeyCode.F2:
                case KeyCode.F3:
                case KeyCode.F4:
                case KeyCode.F5:
                case KeyCode.F6:
                case KeyCode.F7:
                case KeyCode.F8:
                case KeyCode.F9:
                    return inCode.ToString();

                // Abbreviated labels keep hint text short; Return shows as "Enter" and the page
                // keys as "PgUp" and "PgDn".
                case KeyCode.Return: return "Enter";
                case KeyCode.PageUp: return "PgUp";
                case KeyCode.PageDown: return "PgDn";

                case KeyCode.Escape: return "Esc";
                case KeyCode.Exclaim: return "!";
                case KeyCode.DoubleQuote: return "\"";
                case KeyCode.Hash: return "#";
                case KeyCode.Dollar: return "$";
                case KeyCode.Ampersand: return "&";
                case KeyCode.Quote: return "'";
                case KeyCode.LeftParen: return "(";
                case KeyCode.RightParen: return ")";
                case KeyCode.Asterisk: return "*";
                case KeyCode.Plus: return "+";
                case KeyCode.Comma: return ",";
                case KeyCode.Minus: return "-";
                case KeyCode.Period: return ".";
                case KeyCode.Slash: return "/";
                case KeyCode.Alpha0: return "0";
                case KeyCode.Alpha1: return "1";
                case KeyCode.Alpha2: return "2";
                case KeyCode.Alpha3: return "3";
                case KeyCode.Alpha4: return "4";
                case KeyCode.Alpha5: return "5";
                case KeyCode.Alpha6: return "6";
                case KeyCode.Alpha7: return "7";
                case KeyCode.Alpha8: return "8";
                case KeyCode.Alpha9: return "9";
                case KeyCode.Colon: return ":";
                case KeyCode.Semicolon: return ";";
                case KeyCode.Less: return "<";
                case KeyCode.Equals: return "=";
                case KeyCode.Greater: return ">";
                case KeyCode.Question: return "?";
                case KeyCode.At: return "@";
                case KeyCode.LeftBracket: return "[";
                case KeyCode.RightBracket: return "]";
                case KeyCode.Backslash: return @"\";
                case KeyCode.Caret: return "^";
                case KeyCode.Underscore: return "_";
                case KeyCode.BackQuote: return "`";

                case KeyCode.UpArrow: return "Up";
                case KeyCode.DownArrow: return "Down";
                case KeyCode.RightArrow: return "Right";
                case KeyCode.LeftArrow: return "Left";

                case KeyCode.RightShift: return "R Shift";
                case KeyCode.LeftShift: return "L Shift";
                case KeyCode.RightControl: return "R Ctrl";
                case KeyCode.LeftControl: return "L Ctrl";
                case KeyCode.RightAlt: return "R Alt";
                case KeyCode.LeftAlt: return "L Alt";
                case KeyCode.RightCommand: return "R Cmd";
                case KeyCode.LeftCommand: return "L Cmd";
                case KeyCode.LeftWindows: return "L Win";
                case KeyCode.RightWindows: return "R Win";

                case KeyCode.KeypadMultiply: return "Num *";
                case KeyCode.KeypadPlus: return "Num +";
                case KeyCode.KeypadMinus: return "Num -";
                case KeyCode.KeypadPeriod: return "Num .";
                case KeyCode.KeypadDivide: return "Num /";
                case KeyCode.KeypadEquals: return "Num =";
                case KeyCode.Keypad0: return "Num 0";
                case KeyCode.Keypad1: return "Num 1";
                case KeyCode.Keypad2: return "Num 2";
                case KeyCode.Keypad3: return "Num 3";
                case KeyCode.Keypad4: return "Num 4";
                case KeyCode.Keypad5: return "Num 5";
                case KeyCode.Keypad6: return "Num 6";
                case KeyCode.Keypad7: return "Num 7";
                case KeyCode.Keypad8: return "Num 8";
                case KeyCode.Keypad9: return "Num 9";
                case KeyCode.KeypadEnter: return "Num Enter";

                // Only the first three mouse buttons have labels; higher buttons fall through to
                // the empty default.
                case KeyCode.Mouse0: return "LMB";
                case KeyCode.Mouse1: return "RMB";
                case KeyCode.Mouse2: return "MMB";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Looks the code up in m_Map first, so an Inspector entry wins over the built-in label;
        /// the LocalizedString becomes text through its implicit string conversion. Modifiers play
        /// no part in this overload.
        /// </summary>
        public string GetName(KeyCode inCode)
        {
            LocalizedString name;
            if (m_Map.TryGetValue(inCode, out name))
                return name;

            return GetRawName(inCode);
        }

        /// <summary>
        /// Retrieves the name for the given hotkey.
        /// </summary>
        public string GetName(HotKey inHotKey)
        {
            // Names the primary key with its modifiers; GetAltName does the same with the
            // alternate key and modifiers.
            return GetName(inHotKey.key, inHotKey.modifiers);
        }

        /// <summary>
        /// Retrieves the alternate name for the given hotkey.
        /// </summary>
        public string GetAltName(HotKey inHotKey)
        {
            return GetName(inHotKey.altKey, inHotKey.altModifiers);
        }

        /// <summary>
        /// Retrieves the name for the given key and modifier combination.
        /// </summary>
        public string GetName(KeyCode inKey, ModifierMask inModifiers)
        {
            // KeyCode.None marks an unbound slot and yields null, not an empty string, even when
            // modifiers are set.
            if (inKey == KeyCode.None)
                return null;

            // Only bits covered by ModifierMask.All send the name down the modifier path; a mask
            // with none of them gives the bare key name.
            if ((inModifiers & ModifierMask.All) != 0)
            {
                // The builder is static and shared by all instances, so it is cleared before each
                // use and its text copied out with ToString before returning. Example: Control and
                // Shift set with key S gives the control label, a space, the shift label, a space,
                // then "S".
                s_NameBuilder.Length = 0;
                BuildModiferString(s_NameBuilder, inModifiers);
                s_NameBuilder.Append(k_SepChar).Append(GetName(inKey));
                return s_NameBuilder.ToString();
            }

            return GetName(inKey);
        }

        /// <summary>
        /// Appends the set modifiers in the fixed order Control, Command, Alt, Shift, whatever
        /// order the flags were combined in. The running appended flag is passed on so that each
        /// name after the first gets a leading space; the return value tells whether any name was
        /// written.
        /// </summary>
        private bool BuildModiferString(StringBuilder inBuilder, ModifierMask inMask)
        {
            bool appended = false;
            appended |= TryAppendModiferName(inBuilder, inMask, ModifierMask.Control, appended);
            appended |= TryAppendModiferName(inBuilder, inMask, ModifierMask.Command, appended);
            appended |= TryAppendModiferName(inBuilder, inMask, ModifierMask.Alt, appended);
            appended |= TryAppendModiferName(inBuilder, inMask, ModifierMask.Shift, appended);
            return appended;
        }

        /// <summary>
        /// Formats the given string with the hot keys.
        /// </summary>
        public string FormatTextWithNames(string inStr, HotKeyCode[] inArgs, HotKeyBindings hotKeyBindings)
        {
            // With no arguments the string is returned untouched and never passed to
            // string.Format, so any braces in it stay literal.
            if (inArgs.Length > 0)
            {
                // The pooled list goes back to its pool when the using block ends, after ToArray
                // has copied its contents for string.Format.
                using (var formatArgs = PooledList<string>.Create())
                {
                    for (int i = 0; i < inArgs.Length; ++i)
                    {
                        HotKeyProperty property;
                        // Each key name is wrapped in square brackets; a binding with KeyCode.None,
                        // or a code with no binding, gives "[]" and keeps its placeholder.
                        if (hotKeyBindings.hotKeys.TryGetValue(inArgs[i], out property))
                        {
                            // Passes the bound HotKey to the overload that names its primary key
                            // together with its modifiers.
                            var name = GetName(property.Value);
                            formatArgs.Add(string.Format("[{0}]", name));
                        }
                        else
                        {
                            formatArgs.Add("[]");
                        }
                    }

                    // Argument i fills placeholder {i}, so the order of inArgs must match the
                    // numbering in inStr; a placeholder numbered past the argument count makes
                    // string.Format throw a FormatException.
                    return string.Format(inStr, formatArgs.ToArray());
                }
            }
            return inStr;
        }

        /// <summary>
        /// Appends the label for inFlag only when that bit is set in inMask, with a leading space
        /// when addPlus is true. Returns true only when a name was written, which
        /// BuildModiferString ORs into its running flag.
        /// </summary>
        private bool TryAppendModiferName(StringBuilder inBuilder, ModifierMask inMask, ModifierMask inFlag, bool addPlus)
        {
            if ((inMask & inFlag) != 0)
            {
                if (addPlus)
                    inBuilder.Append(k_SepChar);
                
                switch(inFlag)
                {
                    case ModifierMask.Control:
                        // The explicit cast selects the LocalizedString string conversion, so the
                        // translated text is appended rather than the object.
                        inBuilder.Append((string)m_ControlName);
                        return true;
                    case ModifierMask.Command:
                        inBuilder.Append((string)m_CommandName);
                        return true;
                    case ModifierMask.Alt:
                        inBuilder.Append((string)m_AltName);
                        return true;
                    case ModifierMask.Shift:
                        inBuilder.Append((string)m_ShiftName);
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// One builder reused by every GetName call that has modifiers, avoiding a new builder per
        /// name.
        /// </summary>
        static private StringBuilder s_NameBuilder = new StringBuilder();

        #endregion // Get

        #region Callbacks

        /// <summary>
        /// Nothing to prepare before saving: m_Names is the serialized form and m_Map is derived
        /// from it.
        /// </summary>
        void ISerializationCallbackReceiver.OnBeforeSerialize() { }
        
        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            // Cleared first because the same asset can be deserialized more than once, and
            // re-adding codes already present would throw.
            m_Map.Clear();
            for (int i = 0, length = m_Names.Length; i < length; ++i)
            {
                // Taken by reference to read the struct in place without copying it.
                ref KeyCodeName keyCode = ref m_Names[i];
                m_Map.Add(keyCode.code, keyCode.name);
            }
        }

        #endregion // Callbacks
    }
}
