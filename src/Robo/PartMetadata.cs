using UnityEngine;

namespace Robo {
    /// <summary>
    /// Metadata asset for one part of the parts inventory.
    /// </summary>
    [CreateAssetMenu(menuName = "Robo/Metadata/Part Metadata", fileName = "PartMetadata")]
    public class PartMetadata : InventoryMetadata {
        [SerializeField] private bool m_IsCosmetic;

        public override bool isCosmetic { get { return m_IsCosmetic; } }
        public override InventoryID inventoryId { get { return InventoryID.Parts; } }
    }
}
