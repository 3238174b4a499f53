/*
 * Bundles inventory items under one title, description and icon, each falling back to the first
 * item's value when left unset.
 */
using UnityEngine;
using I2.Loc;

namespace Robo {
    [CreateAssetMenu(menuName = "Robo/Inventory Group", fileName = "InventoryGroup")]
    public class InventoryGroup : ScriptableObject {
        #region Inspector

        [SerializeField, Tooltip("If no title is set, the display name of the first item will be used.")]
        private LocalizedString m_LocTitle;

        [SerializeField, Tooltip("If no description is set, the description of the first item will be used.")]
        private LocalizedString m_LocDescription;

        [SerializeField, Tooltip("If no icon is set, the icon of the first item will be used.")]
        private Sprite m_Icon = null;

        [SerializeField]
        private InventoryMetadata[] m_Items = null;

        #endregion // Inspector

        /// <summary>
        /// A title counts as unset when its term is empty. With no items, the LocalizedString's own
        /// ToString is used even then.
        /// </summary>
        public string title { get { return (string.IsNullOrEmpty(m_LocTitle.mTerm) && m_Items.Length > 0) ? m_Items[0].displayName : m_LocTitle.ToString(); } }
        public string description { get { return (string.IsNullOrEmpty(m_LocDescription.mTerm) && m_Items.Length > 0) ? m_Items[0].description : m_LocDescription.ToString(); } }
        /// <summary>
        /// ReferenceEquals checks the raw reference, so a Sprite field pointing at a destroyed
        /// object still counts as set.
        /// </summary>
        public Sprite icon { get { return (ReferenceEquals(m_Icon, null) && m_Items.Length > 0) ? m_Items[0].icon : m_Icon; } }

        public InventoryMetadata[] items { get { return m_Items; } }
    }
}
