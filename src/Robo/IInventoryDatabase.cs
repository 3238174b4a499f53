/*
 * Contract for one inventory source, identified by an InventoryID. It fills caller-supplied lists
 * with enabled category nodes or asset ids, given a platform mode, an optional lock-state table
 * and an optional start node. It can also check for an asset by hash id and write lock states into
 * a table.
 */
using Algebraic;
using BeauData;
using BeauPools;
using BeauUtil;
using BeauUtil.Debugger;
using RSG;
using System.Collections.Generic;
using UnityEngine;

namespace Robo
{
    public interface IInventoryDatabase
    {
        InventoryID inventoryId { get; }

        void FindEnabledCategories(List<InventoryCategoryNode> ioChildren, AssetPlatformMode inMode, Option<LockStateTable> inLockStateTable, InventoryCategoryNode inNode = null);
        void FindEnabledAssets(List<int> ioAssetIDs, AssetPlatformMode inMode, Option<LockStateTable> inLockStateTable, InventoryCategoryNode inStartNode = null);

        bool HasAsset(int inHashId);

        void SetItemStates(LockStateTable inLockStateTable, string[] inItemsIds, LockState inState);
        void SetCategoryLockStates(LockStateTable inLockStateTable, LockState inState);
    }
}
