/*
 * Represents a serializable key binding. code names the action, key with modifiers is the primary
 * chord, and altKey with altModifiers is the alternate chord. Serialize writes the fields through
 * BeauData under version 2. The static helpers read Unity's Input on every call to build the
 * modifier mask held right now, so it can be compared with a binding's mask.
 */
using BeauData;
using System;
using UnityEngine;

namespace Robo
{
    [Serializable]
    public struct HotKey : ISerializedObject, ISerializedVersion
    {
        public HotKeyCode code;

        public KeyCode key;
        [BitMask(typeof(ModifierMask))]
        public ModifierMask modifiers;

        public KeyCode altKey;
        [BitMask(typeof(ModifierMask))]
        public ModifierMask altModifiers;

        /// <summary>
        /// Serialize compares ObjectVersion against this value to decide whether to handle fields
        /// added in later versions.
        /// </summary>
        public ushort Version { get { return 2; } }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Enum<HotKeyCode>("code", ref code);
            ioSerializer.Enum<KeyCode>("key", ref key);
            ioSerializer.Enum<KeyCode>("altKey", ref altKey);
            ioSerializer.Enum<ModifierMask>("modifiers", ref modifiers);

            // Data saved at version 1 has no altModifiers entry, so when reading it this field is
            // left as it was, which is the default for a new struct.
            if (ioSerializer.ObjectVersion >= 2)
                ioSerializer.Enum<ModifierMask>("altModifiers", ref altModifiers);
        }

        static public readonly HotKey Null = new HotKey() { code = HotKeyCode.None };

        /// <summary>
        /// Masks the input to ModifierMask.All and requires exact equality, so any extra held
        /// modifier fails the match. For example, a binding of Control fails while Control and Alt
        /// are both held.
        /// </summary>
        static public bool GetModifiers(ModifierMask inMask)
        {
            return (inMask & ModifierMask.All) == GetModifierMask();
        }

        static public ModifierMask GetModifierMask()
        {
            ModifierMask mask = ModifierMask.None;

            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
                mask |= ModifierMask.Alt;
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                mask |= ModifierMask.Control;
            if (Input.GetKey(KeyCode.LeftApple) || Input.GetKey(KeyCode.RightApple))
                mask |= ModifierMask.Command;
            // Shift counts only alongside Alt, Control or Command. Ctrl+Shift gives Control|Shift,
            // but Shift alone gives None, so a binding with no modifiers still matches while Shift
            // is held.
            if (mask != ModifierMask.None && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
                mask |= ModifierMask.Shift;

            return mask;
        }

        static public ModifierMask GetModifierFlag(KeyCode inKey, ModifierMask inMask)
        {
            switch (inKey)
            {
                case KeyCode.LeftControl:
                case KeyCode.RightControl:
                    return ModifierMask.Control;

                case KeyCode.LeftApple:
                case KeyCode.RightApple:
                    return ModifierMask.Command;

                case KeyCode.LeftAlt:
                case KeyCode.RightAlt:
                    return ModifierMask.Alt;

                case KeyCode.LeftShift:
                case KeyCode.RightShift:
                    // Applies the same rule as GetModifierMask: Shift becomes a flag only when
                    // inMask already holds another modifier.
                    if (inMask != ModifierMask.None)
                        return ModifierMask.Shift;
                    else
                        return ModifierMask.None;

                default:
                    return ModifierMask.None;
            }
        }

        /// <summary>
        /// Unlike GetModifierMask, this reports Shift even when it is held on its own.
        /// </summary>
        static public bool GetShift()
        {
            return Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
        }
    }
}
