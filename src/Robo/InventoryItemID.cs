/*
 * Identifiers for items within an inventory: a serialized inventory and string item id pair, a set
 * of string ids for one inventory, and a combined integer hash.
 */
using System;
using UnityEngine;
using BeauUtil;

namespace Robo {
    [Serializable]
    public struct InventoryItemID {
        [SerializeField] private InventoryID m_InventoryId;
        [SerializeField] private string m_ItemId;

        public InventoryID inventoryId { get { return m_InventoryId; } }
        public string itemId { get { return m_ItemId; } }
    }

    public struct InventoryItemHashID {
        public int hashId;

        public InventoryItemHashID(InventoryID inInventoryId, int inItemId) {
            unchecked {
                // Seeds 17 and multiplies by 29 before adding each part; unchecked lets overflow
                // wrap. For an inventory value of 2 and item 5: 17*29+2 = 495, then 495*29+5 =
                // 14360.
                hashId = 17;
                hashId = (hashId * 29) + (int) inInventoryId;
                hashId = (hashId * 29) + inItemId;
            }
        }

        public override int GetHashCode()
        {
            return hashId;
        }
    }

    [Serializable]
    public struct InventoryIDSet {
        [SerializeField] private InventoryID m_InventoryId;
        [SerializeField] private string[] m_ItemIds;

        public InventoryID inventoryId { get { return m_InventoryId; } }
        public string[] ids { get { return m_ItemIds; } }

        public InventoryIDSet(InventoryID inId) {
            m_InventoryId = inId;
            // The id array stays null until assigned.
            m_ItemIds = null;
        }
    }
}
