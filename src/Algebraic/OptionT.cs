/*
 * Two serializable structs pair a presence flag with a value, either a string or an inventory
 * group. The inspector shows the value field only while the flag is set, and reads return null
 * whenever the flag is clear.
 */
using UnityEngine;
using Combinators;
using static Combinators.C;
using Algebraic;
using BeauUtil;
using System;

namespace Algebraic
{
    //A cheapo unsafe option type, stored in inspector menus.
    [Serializable]
    public struct StringOption
    {
        [SerializeField] private bool isSome;

        [SerializeField, ShowIfField("isSome")]
        private string val;

        public StringOption(string val) {
            // A null argument counts as absent, so new StringOption(null) has isSome false.
            this.isSome = val != null;
            this.val = val;
        }

        public bool TryGetValue(out string outValue) {
            // When the flag is clear, null is reported no matter what the serialized field still
            // holds.
            outValue = isSome ? val : null;
            return isSome;
        }

        public bool ContainsNull() {
            // Serialized data can set the flag while leaving the value null, so this checks both.
            return !isSome || val == null;
        }
    }

    [Serializable]
    public struct InventoryGroupOption
    {
        [SerializeField] private bool isSome;

        [SerializeField, ShowIfField("isSome")]
        private Robo.InventoryGroup val;

        public InventoryGroupOption(Robo.InventoryGroup val) {
            this.isSome = val != null;
            this.val = val;
        }

        public bool TryGetValue(out Robo.InventoryGroup outValue) {
            outValue = isSome ? val : null;
            return isSome;
        }

        public bool ContainsNull() {
            return !isSome || val == null;
        }
    }

}
