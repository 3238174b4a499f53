using System;
using System.Collections.Generic;

namespace Robo {
    /// <summary>
    /// Read-only version of the state lock table.
    /// </summary>
    public struct ReadonlyLockStateSet {
        private HashSet<int> m_Data;
        private bool m_DataIsUnlocked;

        public bool isNull => m_Data == null;

        /// <summary>
        /// inDataIsUnlocked true means the set lists unlocked ids; false means it lists locked ids.
        /// </summary>
        public ReadonlyLockStateSet(HashSet<int> inData, bool inDataIsUnlocked) {
            this.m_Data = inData;
            this.m_DataIsUnlocked = inDataIsUnlocked;
        }

        /// <summary>
        ///  Returns whether or not the inventory item is locked.
        /// </summary>
        public bool IsLocked(int inId) {
            // !myBool is same as (myBool ^ true)
            return m_DataIsUnlocked ^ m_Data.Contains(inId);
        }
    }
}
