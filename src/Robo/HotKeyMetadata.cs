/*
 * Describes one hot key entry in the database tree: its localized name and description and its
 * default HotKey binding. As an ITreeNodeData leaf, the tree reads and sets its display name
 * through the localization term held in m_LocName.
 */
using System;
using I2.Loc;
using UnityEngine;

namespace Robo
{
    [Serializable]
    public sealed class HotKeyMetadata : ITreeNodeData
    {
        [SerializeField] private bool m_IsEditable = true;
        [SerializeField] private LocalizedString m_LocName;
        [SerializeField] private LocalizedString m_LocDescription;
        [SerializeField] private HotKey m_HotKey = HotKey.Null;

        public bool isEditbale
        {
            get { return m_IsEditable; }
        }

        public HotKey hotKey
        {
            get { return m_HotKey; }
        }

        /// <summary>
        /// Only the name term and the binding are set here. m_LocDescription keeps its serialized
        /// state, and m_IsEditable stays true.
        /// </summary>
        public HotKeyMetadata(string inNameKey, HotKey inHotKey)
        {
            m_LocName.mTerm = inNameKey;
            m_HotKey = inHotKey;
        }

        /// <summary>
        /// The binding stays HotKey.Null, whose code is HotKeyCode.None.
        /// </summary>
        public HotKeyMetadata(string inNameKey)
        {
            m_LocName.mTerm = inNameKey;
        }

        /// <summary>
        /// The LocalizedString converts implicitly to the text for its term.
        /// </summary>
        public string displayName { get { return m_LocName; } }

        public string description { get { return m_LocDescription; } }

        bool ITreeNodeData.isLeafData { get { return true; } }

        void ITreeNodeData.SetDisplayNameKey(string inNameKey)
        {
            m_LocName.mTerm = inNameKey;
        }

        string ITreeNodeData.GetDisplayNameKey()
        {
            return m_LocName.mTerm;
        }
    }
}
