/*
 * Queries and lock operations over a tree whose branches are InventoryCategory nodes and whose
 * leaves are inventory assets, with the tree walks themselves inherited from TreeDatabase. Every
 * enabled-item query shares EnabledPredicate, which keeps data whose platform flags overlap the
 * requested mode and which an optional lock table does not report as Locked. The lock methods
 * gather matching trunk, branch and leaf data into a pooled list and pass it to the lock table in
 * a single SetStates call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BeauUtil;
using Algebraic;
using System.Linq;
using BeauPools;

namespace Robo {
    public abstract class InventoryDatabase<AssetNodeT, AssetT> : TreeDatabase<InventoryCategoryNode, InventoryCategory, AssetNodeT, AssetT>, IInventoryDatabase
        where AssetNodeT : TreeNode<AssetT>, new()
        where AssetT : InventoryMetadata
    {
        static public bool DebugUseExperimentalParts = false;

        /// <summary>
        /// Both tests must pass. First, the bitwise AND of the flags must be non-zero, so one
        /// shared platform bit is enough. Second, when a table is given, the state must be anything
        /// but Locked. With a null table only the platform test applies.
        /// </summary>
        static private bool EnabledPredicate(IInventoryMetadata data, AssetPlatformMode inMode, LockStateTable inTable)
        {
            return ((data.platform & inMode) != 0) && (inTable == null || inTable.GetState(data) != LockState.Locked);
        }

        #region IInventoryDatabase
        
        public virtual InventoryID inventoryId { get { return InventoryID.Unknown; } }

        public void FindEnabledAssets(List<AssetT> ioAssets, AssetPlatformMode inMode, Option<LockStateTable> inLockTable, InventoryCategoryNode inStartNode = null) {
            // The fallback lambda yields null when the option holds no table, and EnabledPredicate
            // then skips lock filtering.
            LockStateTable lockTable = inLockTable.@return(_ => null);
            // The same predicate filters branches and leaves. DebugUseExperimentalParts is handed
            // to the base search as is.
            FindLeafData(ioAssets, b => EnabledPredicate(b, inMode, lockTable), l => EnabledPredicate(l, inMode, lockTable), DebugUseExperimentalParts, inStartNode);
        }

        public void FindEnabledAssets(List<int> ioAssetIDs, AssetPlatformMode inMode, Option<LockStateTable> inLockTable, InventoryCategoryNode inStartNode = null)
        {
            var assets = new List<AssetT>();
            FindEnabledAssets(assets, inMode, inLockTable, inStartNode);
            // Results go into a fresh list first, and the caller's list is cleared before the
            // hashes are added, so its old contents are replaced rather than appended to.
            ioAssetIDs.Clear();
            ioAssetIDs.AddRange(assets.Select(a => a.hashId));
        }

        public void FindEnabledCategories(List<InventoryCategoryNode> ioChildren, AssetPlatformMode inMode, Option<LockStateTable> inLockTable, InventoryCategoryNode inNode = null)
        {
            LockStateTable lockTable = inLockTable.@return(_ => null);
            FindChildBranches(ioChildren, b => EnabledPredicate(b, inMode, lockTable), false, inNode);
            // Only a search from the root also tests the trunk itself, placing it at index 0 ahead
            // of the branches found beneath it. A passed inNode is never added.
            if (inNode == null && EnabledPredicate(m_Trunk.data, inMode, lockTable)) {
                ioChildren.Insert(0, m_Trunk);
            }
        }

        public bool HasAsset(int inHashId)
        {
            return FindAsset(inHashId) != null;
        }

        public AssetT FindAsset(int inHashId)
        {
            // HasAsset relies on this returning null when no leaf has the hash.
            return FindLeafData(d => d.hashId == inHashId, true);
        }

        #endregion // IInventoryDatabase

        public void FindEnabledAssets(List<AssetT> ioAssets, string inMatch, Predicate<AssetT> inFilterPredicate, AssetPlatformMode inMode, Option<LockStateTable> inLockStateTable, InventoryCategoryNode inStartNode = null) {
            LockStateTable lockTable = inLockStateTable.@return(_ => null);

            // Lowercasing both the query and each display name makes the match case-insensitive;
            // for example "Arm" matches a display name "Robot ARM".
            inMatch = inMatch.ToLower();
            // Categories must be enabled and match the name. Leaves must be enabled, match the
            // name and pass inFilterPredicate. The third predicate is that leaf test without the
            // name match.
            FindLeafDataInclusive(ioAssets,
                bd => EnabledPredicate(bd, inMode, lockTable) && bd.displayName.ToLower().Contains(inMatch),
                ld => EnabledPredicate(ld, inMode, lockTable) && ld.displayName.ToLower().Contains(inMatch) && inFilterPredicate(ld),
                ld => EnabledPredicate(ld, inMode, lockTable) && inFilterPredicate(ld),
                DebugUseExperimentalParts, inStartNode);
        }

        #region Lock

        public void SetItemStates(LockStateTable inLockStateTable, string[] inItemsIds, LockState inState) {
            using(PooledList<IInventoryMetadata> items = PooledList<IInventoryMetadata>.Create()) {

                for(int i = 0, len = inItemsIds.Length; i < len; i++) {
                    // Each string id is hashed with Animator.StringToHash and compared against
                    // each entry's hashId.
                    int id = Animator.StringToHash(inItemsIds[i]);
                    
                    IInventoryMetadata match = null;
                    // Lookup order is enabled leaves, then the trunk, then enabled branches. The
                    // first hit wins, and an id matching nothing is skipped without error.
                    for(int j = 0, count = m_Leaves.Count; j < count; j++) {
                        AssetT leaf = m_Leaves[j].data;
                        if (m_Leaves[j].enabled && leaf.hashId == id) {
                            match = leaf;
                            break;
                        }
                    }

                    if (match != null) {
                        items.Add(match);
                        continue;
                    }

                    InventoryCategory trunk = m_Trunk.data;
                    // The trunk is matched without checking its enabled flag.
                    if (trunk.hashId == id) {
                        items.Add(trunk);
                        continue;
                    }

                    InventoryCategory category = null;
                    for(int j = 0, count = m_Branches.Count; j < count; j++) {
                        InventoryCategory cat = m_Branches[j].data;
                        if (m_Branches[j].enabled && cat.hashId == id) {
                            category = cat;
                            break;
                        }
                    }

                    if (category != null) {
                        items.Add(category);
                        continue;
                    }
                }
                
                inLockStateTable.SetStates(items, inState);
            }
        }

        /// <summary>
        /// Sets inState on the trunk and each enabled branch that has a non-zero hash; leaves are
        /// left as they are.
        /// </summary>
        public void SetCategoryLockStates(LockStateTable inLockStateTable, LockState inState) {
            using(PooledList<IInventoryMetadata> items = PooledList<IInventoryMetadata>.Create()) {
                InventoryCategory trunk = m_Trunk.data;
                if (trunk.hashId != 0)
                    items.Add(trunk);

                for(int i = 0, count = m_Branches.Count; i < count; i++) {
                    InventoryCategory cat = m_Branches[i].data;
                    if (m_Branches[i].enabled && cat.hashId != 0)
                        items.Add(cat);
                }

                inLockStateTable.SetStates(items, inState);
            }
        }

        public void UnlockTable(LockStateTable inLockStateTable) {
            using(PooledList<IInventoryMetadata> items = PooledList<IInventoryMetadata>.Create()) {
                InventoryCategory trunk = m_Trunk.data;
                // Entries are chosen by a non-empty string id here, not by a non-zero hash as in
                // SetCategoryLockStates, and enabled leaves are included as well.
                if (!string.IsNullOrEmpty(trunk.id))
                    items.Add(trunk);

                for(int i = 0, count = m_Branches.Count; i < count; i++) {
                    InventoryCategory cat = m_Branches[i].data;
                    if (m_Branches[i].enabled && !string.IsNullOrEmpty(cat.id))
                        items.Add(cat);
                }

                for(int i = 0, count = m_Leaves.Count; i < count; i++) {
                    AssetT leaf = m_Leaves[i].data;
                    if (m_Leaves[i].enabled && !string.IsNullOrEmpty(leaf.id))
                        items.Add(leaf);
                }

                inLockStateTable.SetStates(items, LockState.Unlocked);
            }
        }

        #endregion // Lock
    }
}
