using System.Collections.Generic;

namespace Robo
{
    /// <summary>
    /// Nodes hold child ids, not references, so children are resolved through whatever owns the
    /// ids.
    /// </summary>
    public interface ITreeNode
    {
        int id {
            get; set;
        }

        // Whether this node is enabled/disabled.
        bool enabled
        {
            get; set;
        }

        List<int> childIds { get; }

        // Returns whether or not there are no children.
        bool isLeaf { get; }

        ITreeNodeData nodeData { get; }
    }

    /// <summary>
    /// Node payload. The display name can be read directly, or handled through its key with the get
    /// and set methods.
    /// </summary>
    public interface ITreeNodeData
    {
        string displayName { get; }

        // Whether or not the associated node can be a leaf node.
        bool isLeafData { get; }
        string GetDisplayNameKey();
        void SetDisplayNameKey(string inNameKey);
    }

}
