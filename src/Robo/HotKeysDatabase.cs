/*
 * Defines a Unity asset, created from the Robo/Hot Keys Database menu, that holds HotKeyMetadata
 * leaves under category nodes.
 */
using UnityEngine;

namespace Robo
{
    [CreateAssetMenu(menuName = "Robo/Hot Keys Database", fileName = "HotKeysDatabase")]
    public class HotKeysDatabase : TreeDatabase<DatabaseCategoryNode, DatabaseCategory, HotKeyMetadataNode, HotKeyMetadata> { }
}
