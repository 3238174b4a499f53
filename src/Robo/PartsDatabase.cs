using UnityEngine;

namespace Robo
{
    /// <summary>
    /// The parts inventory: categories as branches, part metadata as leaves.
    /// </summary>
    [CreateAssetMenu(menuName = "Robo/Parts Database", fileName = "PartsDatabase")]
    public class PartsDatabase : InventoryDatabase<PartMetadataNode, PartMetadata>
    {
        public override InventoryID inventoryId { get { return InventoryID.Parts; } }
    }
}
