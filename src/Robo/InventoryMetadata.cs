/*
 * Abstract ScriptableObject base for inventory items, which are the leaf data in the inventory
 * tree. It stores the item id and its hash, a localized name and description, a guide object,
 * platform flags and icon framing values. Subclasses supply isCosmetic and inventoryId.
 */
using UnityEngine;
using BeauUtil;
using I2.Loc;
using UnityEngine.Serialization;

namespace Robo {
    public abstract class InventoryMetadata : ScriptableObject, IInventoryMetadata, ITreeNodeData, IIconProperties {
        #region Inspector

        /// <summary>
        /// FormerlySerializedAs on the id field below makes values saved under the name m_PrefabID
        /// load into it.
        /// </summary>
        [Header("Info")]
        
        [SerializeField, FormerlySerializedAs("m_PrefabID")] private string m_Id = null;
        /// <summary>
        /// The database matches items and lock requests on this hash. This class never writes it,
        /// and it is read-only in the inspector.
        /// </summary>
        [SerializeField, ReadOnly] private int m_HashId = 0;
        [SerializeField] private LocalizedString m_LocDisplayName;
        [SerializeField] private LocalizedString m_LocDescription;
        [SerializeField] private GameObject m_Guide;

        /// <summary>
        /// The database keeps an item only when these flags share a bit with the requested mode.
        /// </summary>
        [SerializeField] private AssetPlatformMode m_PlatformFlags = AssetPlatformMode.DesktopAndVR;

        [Header("Icon")]

        [SerializeField] private Sprite m_Icon;
        [SerializeField] private Vector3 m_IconOffset = Vector3.zero;
        [SerializeField] private Vector3 m_IconRotation = Vector3.zero;
        [SerializeField] private float m_IconScale = 1;
        [SerializeField] private float m_IconLightIntensity = 1;

        #endregion // Inspector

        public abstract bool isCosmetic { get; }
        public abstract InventoryID inventoryId { get; }

        #region IInventoryMetadata / ITreeNodeData

        /// <summary>
        /// The ?? turns a null translation into an empty string, so the database's name search can
        /// call ToLower on it without a null check.
        /// </summary>
        public virtual string displayName { get { return m_LocDisplayName.ToString() ?? ""; } }
        /// <summary>
        /// True marks this as leaf data, where categories return false.
        /// </summary>
        public bool isLeafData { get { return true; } }
        public string id { get { return m_Id; } }
        public int hashId { get { return m_HashId; } }
        public string description { get { return m_LocDescription.ToString() ?? ""; } }
        public Sprite icon { get { return m_Icon; } }

        public AssetPlatformMode platform { get { return m_PlatformFlags; } }

        public LockState defaultLockState { get { return LockState.Unlocked; } }
        public Vector3 iconOffset { get { return m_IconOffset; } }
        public Vector3 iconRotation { get { return m_IconRotation; } }
        public float iconScale { get { return m_IconScale; } }
        public float iconLightIntensity { get { return m_IconLightIntensity; } }

        public GameObject guide { get { return m_Guide; } }

        #endregion // IInventoryMetadata / ITreeNodeData

        #region ITreeNodeData

        void ITreeNodeData.SetDisplayNameKey(string inNameKey) {
            m_LocDisplayName.mTerm = inNameKey;
        }

        string ITreeNodeData.GetDisplayNameKey() {
            return m_LocDisplayName.mTerm;
        }

        #endregion // ITreeNodeData
    }
}
