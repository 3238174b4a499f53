/*
 * Stores a tree as a serialized trunk node plus flat lists of branch and leaf nodes, linked only
 * by each node's childIds list of integer ids. Ids are resolved by linear scans of those lists.
 * Tree walks start at the trunk or a given start node and recurse through childIds, pruning on the
 * enabled flag and on branch predicates before testing leaves. Several queries with
 * includeDisabled true skip the walk and scan the flat lists instead, so they can return nodes not
 * reachable from the trunk. Public collecting methods clear the caller's list first, and the m_Id
 * string is turned into a Guid after deserialization or on first read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Robo {
/// <summary>
/// Tree-based data storage and management.
/// </summary>
public abstract class TreeDatabase<BranchNodeT, BranchDataT, LeafNodeT, LeafDataT> : ScriptableObject, ISerializationCallbackReceiver where BranchNodeT : TreeNode<BranchDataT> where BranchDataT : ITreeNodeData where LeafNodeT : TreeNode<LeafDataT> where LeafDataT : ITreeNodeData {
    /// <summary>
    /// Root node.
    /// </summary>
    public BranchNodeT trunk { get { return m_Trunk; } }

    /// <summary>
    /// Root of every walk and the default start node; methods use it without a null check, so it
    /// must be assigned. Walks never test it against a branch predicate.
    /// </summary>
    [SerializeField] protected BranchNodeT m_Trunk;
    /// <summary>
    /// Flat store of non-trunk branches; its order decides which match the includeDisabled scans
    /// return first.
    /// </summary>
    [SerializeField] protected List<BranchNodeT> m_Branches = new List<BranchNodeT>();
    [SerializeField] protected List<LeafNodeT> m_Leaves = new List<LeafNodeT>();
    /// <summary>
    /// Text form of the database id, parsed into m_Guid by OnAfterDeserialize and the id getter.
    /// </summary>
    [SerializeField, ReadOnly] protected string m_Id;

    #region Find

    /// <summary>
    /// Finds a tree node.
    /// </summary>
    public ITreeNode Find(int inID) {
        // Branches are checked before leaves, so if an id appears in both lists the branch is
        // returned.
        BranchNodeT branch = FindBranch(inID);
        if (branch != null) {
            return branch;
        }
        return FindLeaf(inID);
    }

    /// <summary>
    /// Returns the branch with the given id.
    /// </summary>
    public BranchNodeT FindBranch(int inID) {
        // The trunk is checked first, so its id resolves even though it is held outside
        // m_Branches.
        if (m_Trunk.id == inID) {
            return m_Trunk;
        }
        for (int i = 0, length = m_Branches.Count; i < length; ++i) {
            if (m_Branches[i].id == inID) {
                return m_Branches[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the leaf with the given id.
    /// </summary>
    public LeafNodeT FindLeaf(int inID) {
        // Each call is a linear scan, and walks call it once per child id, so a walk costs roughly
        // nodes visited times list length.
        for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
            if (m_Leaves[i].id == inID) {
                return m_Leaves[i];
            }
        }
        return null;
    }

    #endregion // Find

    #region GetChildBranches

    /// <summary>
    /// Finds all of the branches that are direct children of the given node.
    /// </summary>
    public void GetChildBranches(List<BranchNodeT> outChildren, bool includeDisabled, BranchNodeT inNode = null) {
        if (inNode == null) {
            inNode = m_Trunk;
        }

        // Cleared before filling, so anything the caller left in the list is discarded.
        outChildren.Clear();

        // Only direct children are returned; ids that resolve to leaves or to no branch give null
        // and are skipped.
        var childIds = inNode.childIds;
        for (int i = 0, length = childIds.Count; i < length; ++i) {
            var branch = FindBranch(childIds[i]);
            if (branch != null) {
                if (includeDisabled || branch.enabled) {
                    outChildren.Add(branch);
                }
            }
        }
    }

    #endregion // GetChildBranches

    #region GetParent

    /// <summary>
    /// Returns the first node whose childIds holds the child's id, checking the trunk before
    /// m_Branches in list order; returns null for the trunk itself or a node no branch lists.
    /// </summary>
    public BranchNodeT GetParent(ITreeNode inChild) {
        if (m_Trunk.childIds.Contains(inChild.id)) {
            return m_Trunk;
        }

        int length = m_Branches.Count;
        for (int i = 0; i < length; ++i) {
            if (m_Branches[i].childIds.Contains(inChild.id)) {
                return m_Branches[i];
            }
        }

        return null;
    }

    #endregion // GetParent

    #region FindBranch

    /// <summary>
    /// Accept-everything predicates passed as method groups to walks that should not filter
    /// branches or leaves.
    /// </summary>
    protected static bool AlwaysBranch(BranchDataT inData) {
        return true;
    }

    protected static bool AlwaysLeaf(LeafDataT inData) {
        return true;
    }

    /// <summary>
    /// Returns the first branch matching the given predicate.
    /// </summary>
    public BranchNodeT FindBranch(System.Predicate<BranchDataT> inBranchMatch, bool includeDisabled) {
        // The flat scan ignores the trunk and ancestors' enabled flags and can return branches
        // unreachable from the trunk; otherwise a depth-first walk from the trunk is used.
        if (includeDisabled) {
            for (int i = 0, length = m_Branches.Count; i < length; ++i) {
                if (inBranchMatch(m_Branches[i].data)) {
                    return m_Branches[i];
                }
            }
        } else {
            return FindBranch(m_Trunk, inBranchMatch, includeDisabled);
        }
        
        return null;
    }
    
    private BranchNodeT FindBranch(BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, bool includeDisabled) {
        // A disabled branch prunes its whole subtree, so nothing beneath it can match.
        if (!includeDisabled && !inNode.enabled) {
            return null;
        }
        
        // A branch is tested before its children (pre-order), and the trunk is never tested, so
        // the trunk can never be returned.
        if (m_Trunk != inNode && inBranchMatch(inNode.data)) {
            return inNode;
        }
        
        // Children are visited in childIds order, so the first match in that depth-first order
        // wins.
        for (int i = 0; i < inNode.childIds.Count; ++i) {
            var branch = FindBranch(inNode.childIds[i]);
            if (branch != null) {
                var result = FindBranch(branch, inBranchMatch, includeDisabled);
                if (result != null) {
                    return result;
                }
            }
        }
        
        return null;
    }

    #endregion // FindBranch

    #region FindChildBranches

    /// <summary>
    /// Finds a set of branches that are direct children of the given node.
    /// </summary>
    public void FindChildBranches(List<BranchNodeT> outChildren, System.Predicate<BranchDataT> inBranchMatch, bool includeDisabled, BranchNodeT inNode = null) {
        // Same traversal as GetChildBranches, with the predicate applied after the enabled check.
        if (inNode == null) {
            inNode = m_Trunk;
        }

        outChildren.Clear();

        var childIds = inNode.childIds;
        for (int i = 0, length = childIds.Count; i < length; ++i) {
            var branch = FindBranch(childIds[i]);
            if (branch != null) {
                if (includeDisabled || branch.enabled) {
                    if (inBranchMatch(branch.data)) {
                        outChildren.Add(branch);
                    }
                }
            }
        }
    }

    #endregion // GetChildBranches

    #region FindBranchData

    /// <summary>
    /// Returns the first leaf matching the given predicate.
    /// </summary>
    public BranchDataT FindBranchData(System.Predicate<BranchDataT> inBranchMatch, bool includeDisabled) {
        var branch = FindBranch(inBranchMatch, includeDisabled);
        // With no match the result is default(BranchDataT), which is null for reference types.
        if (branch == null) {
            return default(BranchDataT);
        }
        return branch.data;
    }

    #endregion // FindBranchData

    #region GetLeaves

    /// <summary>
    /// Returns all leaf assets in the table.
    /// </summary>
    public void GetLeaves(List<LeafNodeT> ioAssets, bool includeDisabled) {
        ioAssets.Clear();

        // The Contains check keeps each leaf once, making this scan quadratic in the number of
        // leaves.
        if (includeDisabled) {
            for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
                if (!ioAssets.Contains(m_Leaves[i])) {
                    ioAssets.Add(m_Leaves[i]);
                }
            }
        } else {
            // Collects only leaves reachable from the trunk through enabled branches, via the
            // private walk.
            FindLeaves(ioAssets, m_Trunk, AlwaysBranch, AlwaysLeaf, includeDisabled);
        }
    }

    #endregion // GetLeaves

    #region FindLeaf

    /// <summary>
    /// Returns the first leaf matching the given predicate.
    /// </summary>
    public LeafNodeT FindLeaf(System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        if (includeDisabled) {
            for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
                if (inLeafMatch(m_Leaves[i].data)) {
                    return m_Leaves[i];
                }
            }
            // With includeDisabled the walk is never used, so leaves not linked under the trunk
            // can still be found.
            return default(LeafNodeT);
        }

        return FindLeaf(m_Trunk, AlwaysBranch, inLeafMatch, includeDisabled);
    }

    #endregion // FindLeaf

    #region FindLeaves

    /// <summary>
    /// Finds all leaf assets matching the given predicate.
    /// </summary>
    public void FindLeaves(List<LeafNodeT> outAssets, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        outAssets.Clear();

        if (includeDisabled) {
            for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
                if (inLeafMatch(m_Leaves[i].data) && !outAssets.Contains(m_Leaves[i])) {
                    outAssets.Add(m_Leaves[i]);
                }
            }
        } else {
            // Calls the five-argument overload with no start node, which defaults to the trunk and
            // clears the list again.
            FindLeaves(outAssets, (b) => true, inLeafMatch, includeDisabled);
        }
    }

    /// <summary>
    /// Finds all leaf assets where their enclosing branch is matches the branch predicate
    /// and the leaf matches the given leaf predicate.
    /// </summary>
    public void FindLeaves(List<LeafNodeT> outAssets, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled, BranchNodeT inStartNode = null) {
        if (inStartNode == null) {
            inStartNode = m_Trunk;
        }

        outAssets.Clear();
        FindLeaves(outAssets, inStartNode, inBranchMatch, inLeafMatch, includeDisabled);
    }

    private void FindLeaves(List<LeafNodeT> outAssets, BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        // A disabled node stops the walk here, including the trunk or a given start node.
        if (!includeDisabled && !inNode.enabled) {
            return;
        }

        // A non-matching branch prunes its whole subtree: for trunk→A→B→leaf, if A fails and B
        // matches, the leaf is not found.
        if (m_Trunk != inNode && !inBranchMatch(inNode.data)) {
            return;
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            // Each child id is tried as a branch first, then as a leaf; an id present in both
            // lists is treated only as a branch.
            BranchNodeT childBranch = FindBranch(children[i]);
            if (childBranch != null) {
                FindLeaves(outAssets, childBranch, inBranchMatch, inLeafMatch, includeDisabled);
            } else {
                LeafNodeT childLeaf = FindLeaf(children[i]);
                if (childLeaf != null) {
                    if (!includeDisabled && !childLeaf.enabled) {
                        continue;
                    }

                    // Contains keeps a leaf once even if several branches list it; results follow
                    // depth-first first-encounter order.
                    if (inLeafMatch(childLeaf.data) && !outAssets.Contains(childLeaf)) {
                        outAssets.Add(childLeaf);
                    }
                }
            }
        }
    }

    /// <summary>
    /// First-match form of the walk above: a leaf under an earlier child branch wins over a later
    /// direct leaf child.
    /// </summary>
    private LeafNodeT FindLeaf(BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        if (!includeDisabled && !inNode.enabled) {
            return null;
        }

        if (m_Trunk != inNode && !inBranchMatch(inNode.data)) {
            return null;
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            BranchNodeT childBranch = FindBranch(children[i]);
            if (childBranch != null) {
                LeafNodeT result = FindLeaf(childBranch, inBranchMatch, inLeafMatch, includeDisabled);
                if (result != null) {
                    return result;
                }
                // A branch id is never also looked up as a leaf, even when its subtree held no
                // match.
                continue;
            }

            LeafNodeT childLeaf = FindLeaf(children[i]);
            if (childLeaf != null) {
                if (!includeDisabled && !childLeaf.enabled) {
                    continue;
                }

                if (inLeafMatch(childLeaf.data)) {
                    return childLeaf;
                }
            }
        }

        return null;
    }

    #endregion // FindLeaves

    #region GetLeafData

    /// <summary>
    /// Returns all leaf data in the table.
    /// </summary>
    public void GetLeafData(List<LeafDataT> outAssets, bool includeDisabled) {
        outAssets.Clear();

        if (includeDisabled) {
            for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
                // Deduplication compares data, so two leaves with equal data contribute one entry.
                if (!outAssets.Contains(m_Leaves[i].data)) {
                    outAssets.Add(m_Leaves[i].data);
                }
            }
        } else {
            FindLeafData(outAssets, m_Trunk, AlwaysBranch, AlwaysLeaf, includeDisabled);
        }
    }

    /// <summary>
    /// Returns all "leaf" data in the table.
    /// </summary>
    public void FindLeafData(List<LeafDataT> outAssets, bool includeDisabled, BranchNodeT inStartNode = null) {
        if (inStartNode == null) {
            inStartNode = m_Trunk;
        }

        outAssets.Clear();
        // Accepts every branch and leaf, so this gathers all leaf data reachable from the start
        // node through enabled nodes when includeDisabled is false.
        FindLeafData(outAssets, inStartNode, AlwaysBranch, AlwaysLeaf, includeDisabled);
    }

    /// <summary>
    /// Returns all data of "leaf" nodes.
    /// </summary>
    public void FindLeafData(List<LeafDataT> outAssets, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled, BranchNodeT inStartNode = null) {
        if (inStartNode == null) {
            inStartNode = m_Trunk;
        }

        outAssets.Clear();
        FindLeafData(outAssets, inStartNode, AlwaysBranch, inLeafMatch, includeDisabled);
    }

    /// <summary>
    /// Returns all data of "leaf" nodes where the enclosing branch is matches the branch predicate
    /// and the leaf matches the given leaf predicate.
    /// </summary>
    public void FindLeafData(List<LeafDataT> outAssets, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled, BranchNodeT inStartNode = null) {
        if (inStartNode == null) {
            inStartNode = m_Trunk;
        }

        outAssets.Clear();
        FindLeafData(outAssets, inStartNode, inBranchMatch, inLeafMatch, includeDisabled);
    }

    /// <summary>
    /// Returns all data of "leaf" nodes where the enclosing branch is matches the branch predicate
    /// and the leaf matches the given leaf predicate.
    /// 
    /// If a branch is found, the result will have all data from the inInclusiveLeafMatch predicate.
    /// </summary>
    public void FindLeafDataInclusive(List<LeafDataT> outAssets, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, System.Predicate<LeafDataT> inInclusiveLeafMatch, bool includeDisabled, BranchNodeT inStartNode = null) {
        if (inStartNode == null) {
            inStartNode = m_Trunk;
        }

        outAssets.Clear();
        // Unlike FindLeafData, a branch that fails inBranchMatch is still descended into; see the
        // private overload for how the two leaf predicates split.
        FindLeafDataInclusive(outAssets, inStartNode, inBranchMatch, inLeafMatch, inInclusiveLeafMatch, includeDisabled);
    }
    
    /// <summary>
    /// Same pruning and branch-before-leaf order as the private FindLeaves, but collects and
    /// deduplicates leaf data instead of nodes.
    /// </summary>
    private void FindLeafData(List<LeafDataT> outAssets, BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        if (!includeDisabled && !inNode.enabled) {
            return;
        }

        if (inNode != m_Trunk && !inBranchMatch(inNode.data)) {
            return;
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            BranchNodeT childBranch = FindBranch(children[i]);
            if (childBranch != null) {
                FindLeafData(outAssets, childBranch, inBranchMatch, inLeafMatch, includeDisabled);
            } else {
                LeafNodeT childLeaf = FindLeaf(children[i]);
                if (childLeaf != null) {
                    if (!includeDisabled && !childLeaf.enabled) {
                        continue;
                    }

                    if (inLeafMatch(childLeaf.data) && !outAssets.Contains(childLeaf.data)) {
                        outAssets.Add(childLeaf.data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Descends until it reaches a non-trunk branch matching inBranchMatch, then gathers every leaf
    /// under it with inInclusiveLeafMatch and stops; leaves under non-matching branches are tested
    /// with inLeafMatch. For trunk→A (fails)→B (matches), leaves directly in A use inLeafMatch and
    /// all leaves nested in B use inInclusiveLeafMatch.
    /// </summary>
    private void FindLeafDataInclusive(List<LeafDataT> outAssets, BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, System.Predicate<LeafDataT> inInclusiveLeafMatch, bool includeDisabled) {
        if (!includeDisabled && !inNode.enabled) {
            return;
        }

        if (inNode != m_Trunk && inBranchMatch(inNode.data)) {
            // The always-true branch predicate lets the whole subtree in, though disabled nodes
            // are still pruned unless includeDisabled is set.
            FindLeafData(outAssets, inNode, (b) => { return true; }, inInclusiveLeafMatch, includeDisabled);
            return;
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            BranchNodeT childBranch = FindBranch(children[i]);
            if (childBranch != null) {
                FindLeafDataInclusive(outAssets, childBranch, inBranchMatch, inLeafMatch, inInclusiveLeafMatch, includeDisabled);
            } else {
                LeafNodeT childLeaf = FindLeaf(children[i]);
                if (childLeaf != null) {
                    if (!includeDisabled && !childLeaf.enabled) {
                        continue;
                    }

                    if (inLeafMatch(childLeaf.data) && !outAssets.Contains(childLeaf.data)) {
                        outAssets.Add(childLeaf.data);
                    }
                }
            }
        }
    }

    #endregion // GetLeafData

    #region FindLeafData

    /// <summary>
    /// Returns the data of the first leaf matching the given predicate.
    /// </summary>
    public LeafDataT FindLeafData(System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        if (includeDisabled) {
            for (int i = 0, length = m_Leaves.Count; i < length; ++i) {
                if (inLeafMatch(m_Leaves[i].data)) {
                    return m_Leaves[i].data;
                }
            }
        } else {
            // Walks from the trunk with no branch filter, so the first enabled matching leaf in
            // depth-first childIds order is returned.
            return FindLeafData(m_Trunk, (b) => { return true; }, inLeafMatch, includeDisabled);
        }
        
        return default(LeafDataT);
    }
    
    /// <summary>
    /// Same first-match order as the private FindLeaf, returning the leaf's data instead of the
    /// node.
    /// </summary>
    private LeafDataT FindLeafData(BranchNodeT inNode, System.Predicate<BranchDataT> inBranchMatch, System.Predicate<LeafDataT> inLeafMatch, bool includeDisabled) {
        if (!includeDisabled && !inNode.enabled) {
            return default(LeafDataT);
        }

        if (inNode != m_Trunk && !inBranchMatch(inNode.data)) {
            return default(LeafDataT);
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            BranchNodeT childBranch = FindBranch(children[i]);
            if (childBranch != null) {
                LeafDataT result = FindLeafData(childBranch, inBranchMatch, inLeafMatch, includeDisabled);
                if (result != null) {
                    return result;
                }
                continue;
            }

            LeafNodeT childLeaf = FindLeaf(children[i]);
            if (childLeaf != null) {
                if (!includeDisabled && !childLeaf.enabled) {
                    continue;
                }

                if (inLeafMatch(childLeaf.data)) {
                    return childLeaf.data;
                }
            }
        }

        return default(LeafDataT);
    }

    #endregion // FindLeafData

    #region FindLeafByDepth

    /// <summary>
    /// Returns LeafData from the leaves on the search depth.
    /// Optionally specify whether to search up to or only at the search depth.
    /// </summary>
    public void FindLeafDataByDepth(List<LeafDataT> outAssets, BranchNodeT inStartNode, int searchDepth, bool includeUpToSearchDepth = true, bool includeDisabled = false) {
        // inStartNode is not defaulted to the trunk, so it must be given. Its direct children
        // count as depth 1.
        outAssets.Clear();
        FindLeafDataByDepth(outAssets, searchDepth, includeDisabled, inStartNode, includeUpToSearchDepth, currentRelativeDepth: 1);
    }

    private void FindLeafDataByDepth(List<LeafDataT> outAssets, int searchDepth, bool includeDisabled, BranchNodeT inNode, bool includeUpToSearchDepth, int currentRelativeDepth) {
        if (!includeDisabled && !inNode.enabled) {
            return;
        }

        var children = inNode.childIds;
        for (int i = 0, length = children.Count; i < length; ++i) {
            BranchNodeT childBranch = FindBranch(children[i]);

            // Branches are entered only below searchDepth. With searchDepth 2, children of the
            // start are depth 1, branches among them are walked at depth 2, and branches found
            // there are not entered.
            if (childBranch != null && currentRelativeDepth < searchDepth) {
                FindLeafDataByDepth(outAssets, searchDepth, includeDisabled, childBranch, includeUpToSearchDepth, currentRelativeDepth + 1);
            } else if (includeUpToSearchDepth || currentRelativeDepth == searchDepth) {
                LeafNodeT childLeaf = FindLeaf(children[i]);
                if (childLeaf != null) {
                    if (!includeDisabled && !childLeaf.enabled) {
                        continue;
                    }

                    if (!outAssets.Contains(childLeaf.data)) {
                        outAssets.Add(childLeaf.data);
                    }
                }
            }
        }

        return;
    }    

    #endregion // FindLeafByDepth

    #region ISerializationCallbackReceiver

    /// <summary>
    /// m_Id is already the serialized form, so nothing is prepared before saving.
    /// </summary>
    public void OnBeforeSerialize() {
    }

    public void OnAfterDeserialize() {
        // An empty id leaves m_Guid as it was.
        if (string.IsNullOrEmpty(m_Id)) {
            return;
        }

        // The Guid constructor throws on a malformed string; the exception is logged so
        // deserialization goes on with m_Guid unchanged.
        try {
            m_Guid = new Guid(m_Id);
        } catch (Exception e) {
            Debug.LogWarning(e.Message);
        }
    }

    #endregion // ISerializationCallbackReceiver

    #region Id

    /// <summary>
    /// Not serialized by Unity; rebuilt from m_Id after load or on first read of id.
    /// </summary>
    private Guid m_Guid;

    public Guid id {
        get {
            // Parses lazily while m_Guid is still the empty Guid; a failed parse leaves it empty,
            // so parsing is retried on each read.
            if (m_Guid == default(Guid)) {
                Guid.TryParse(m_Id, out m_Guid);
            }
            return m_Guid;
        }
    }

    #endregion // Id
}
}
