/*
 * A serializable tree node type whose values are PartMetadata assets.
 */
using System;

namespace Robo
{
    [Serializable]
    public sealed class PartMetadataNode : TreeNode<PartMetadata> { }
}
