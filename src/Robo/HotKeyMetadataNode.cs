/*
 * Gives the tree a concrete node type for HotKeyMetadata leaves.
 */
using System;

namespace Robo
{
    [Serializable]
    public sealed class HotKeyMetadataNode : TreeNode<HotKeyMetadata> { }
}
