/*
 * Per-item inventory metadata built on tree-node data: string and hash identity, owning inventory,
 * display text and icon, platform, default lock state and cosmetic flag.
 */
using BeauUtil;
using UnityEngine;

namespace Robo
{
    public interface IInventoryMetadata : ITreeNodeData
    { 
        string id { get; }
        int hashId { get; }

        InventoryID inventoryId { get; }

        string description { get; }
        Sprite icon { get; }

        AssetPlatformMode platform { get; }

        LockState defaultLockState { get; }

        bool isCosmetic { get; }
    }
}
