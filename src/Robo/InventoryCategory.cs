/*
 * Adds inventory metadata to the base category (a string id, a cached hash, a default transmitter,
 * a cosmetic flag and platform flags) so a category can be filtered and locked like an item. The
 * hash is recomputed from the id each time Unity serializes the object. The inventory database's
 * lookup and lock code compares categories by that hash. InventoryCategoryNode wraps the category
 * in the tree and can clone a node under a different localized name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BeauUtil;
using I2.Loc;

namespace Robo {
    [Serializable]
    public sealed class InventoryCategory : DatabaseCategory, IInventoryMetadata, ITreeNodeData, ISerializationCallbackReceiver {
        public const LockState defaultLockState = LockState.Unlocked;

        #region Inspector

        [SerializeField] private string m_Id = null;
        /// <summary>
        /// Read-only in the inspector; its stored value is rewritten from m_Id in
        /// OnBeforeSerialize.
        /// </summary>
        [SerializeField, ReadOnly] private int m_HashId = 0;
        [SerializeField] private TransmitterID m_DefaultTransmitter = 0;
        [SerializeField] private bool m_IsCosmetic;
        [SerializeField] private AssetPlatformMode m_PlatformFlags = AssetPlatformMode.DesktopAndVR;

        #endregion // Inspector

        public InventoryCategory() { }

        public InventoryCategory(string inNameKey)
            : base(inNameKey) { }

        public InventoryCategory(string inNameKey, string inDescriptionKey, Sprite inIcon, AssetPlatformMode inPlatformFlags)
            : base(inNameKey, inDescriptionKey, inIcon) {
            m_PlatformFlags = inPlatformFlags;
        }

        // copy constructor for localization purposes
        public InventoryCategory(InventoryCategory inOther, LocalizedString inName) : base(inOther.m_LocName.mTerm, inOther.m_LocDescription.mTerm, inOther.icon) {
            // The base call only seeds the terms. Every field is then copied from inOther, except
            // m_LocName, which is replaced by inName. The copy keeps the same id and hash, so hash
            // lookups treat it as the same category.
            m_LocName = inName; 
            m_LocDescription = inOther.m_LocDescription;
            m_Icon = inOther.m_Icon;
            m_PlatformFlags = inOther.m_PlatformFlags;
            m_Id = inOther.m_Id;
            m_HashId = inOther.m_HashId;
            m_DefaultTransmitter = inOther.m_DefaultTransmitter;
            m_IsCosmetic = inOther.m_IsCosmetic;
        }

        #region IInventoryMetadata

        public string id { get { return m_Id; } }
        public int hashId { get { return m_HashId; } }
        public bool isCosmetic { get { return m_IsCosmetic; } }
        public AssetPlatformMode platform { get { return m_PlatformFlags; } }
        public TransmitterID defaultTransmitter { get { return m_DefaultTransmitter; } }
        public InventoryID inventoryId { get { return InventoryID.Unknown; } }
        LockState IInventoryMetadata.defaultLockState { get { return LockState.Unlocked; } }

        #endregion // IInventoryMetadata

        #region ITreeNodeData

        void ITreeNodeData.SetDisplayNameKey(string inNameKey) {
            m_LocName.mTerm = inNameKey;
        }

        string ITreeNodeData.GetDisplayNameKey() {
            return m_LocName.mTerm;
        }

        #endregion // ITreeNodeData

        #region ISerializationCallbackReceiver

        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
            // Animator.StringToHash is the same function the database applies to requested id
            // strings, so a lock request by id finds this category.
            m_HashId = Animator.StringToHash(m_Id);
        }

        #endregion // ISerializationCallbackReceiver
    }

    [Serializable]
    public sealed class InventoryCategoryNode : TreeNode<InventoryCategory> { 
        public InventoryCategoryNode() {}
        
        // copy constructor for localization purposes
        public InventoryCategoryNode(InventoryCategoryNode inOther, LocalizedString inName) {
            // The child id list is copied into a new list so later edits to one node's children
            // leave the other's alone. The data is rebuilt with the new name.
            m_Id = inOther.m_Id;
            m_Enabled = inOther.m_Enabled;
            m_ChildIds = new List<int>(inOther.m_ChildIds);
            m_Data = new InventoryCategory(inOther.data, inName);
        }
    }
}
