/*
 * Holds the localized name, description and icon for a branch in a tree database, and exposes them
 * through ITreeNodeData so tree code can read a category and change its name key.
 * DatabaseCategoryNode is the serializable tree node that carries one of these as its data.
 */
using System;
using UnityEngine;
using BeauUtil;
using I2.Loc;
using Algebraic;

namespace Robo {
    [Serializable]
    public class DatabaseCategory : ITreeNodeData {
        #region Inspector

        [SerializeField] protected LocalizedString m_LocName;
        [SerializeField] protected LocalizedString m_LocDescription;
        [SerializeField] protected Sprite m_Icon;

        #endregion // Inspector

        public DatabaseCategory() { }

        public DatabaseCategory(string inNameKey) {
            m_LocName.mTerm = inNameKey;
        }

        public DatabaseCategory(string inNameKey, string inDescriptionKey, Sprite inIcon) {
            m_LocName.mTerm = inNameKey;
            m_LocDescription.mTerm = inDescriptionKey;
            m_Icon = inIcon;
        }

        #region ITreeNodeData

        /// <summary>
        /// The LocalizedString is returned through its implicit string conversion, so callers get
        /// the text for the stored term, not the term key itself.
        /// </summary>
        public string displayName { get { return m_LocName; } }
        public string description { get { return m_LocDescription; } }
        public Sprite icon { get { return m_Icon; } }
        /// <summary>
        /// False marks every category as branch data, in contrast to leaf items.
        /// </summary>
        public bool isLeafData { get { return false; } }

        void ITreeNodeData.SetDisplayNameKey(string inNameKey) {
            m_LocName.mTerm = inNameKey;
        }

        string ITreeNodeData.GetDisplayNameKey() {
            return m_LocName.mTerm;
        }

        #endregion // ITreeNodeData
    }

    [Serializable]
    public sealed class DatabaseCategoryNode : TreeNode<DatabaseCategory> { }
}
