/*
 * Exercises the tree-shaped metadata databases, the parts inventory filters and the lock-state
 * table, using assets loaded from Resources. Parts() seeds localization terms before loading the
 * parts database, because display names and text search read those terms. Item builds bare
 * inventory entries and fills in their hash the same way saving does. Each database query writes
 * into a list the caller passes in, and the asserts show that list is replaced rather than
 * appended to, so one list is reused across calls. The lock-state tests follow a single table
 * through listener notifications, bulk changes, sub-tables, copies and serialized round trips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Algebraic;
using BeauData;
using I2.Loc;
using UnityEngine;
using Xunit;

namespace Robo.Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// Must run before any assert on display names or text search. Those results come from the
        /// terms added here, such as "Servo Motor" for the servo and "Structure" for its category.
        /// </summary>
        private static PartsDatabase Parts()
        {
            // Initialization comes first so that Sources[0] exists before terms are added to it;
            // each term's text goes into the first language slot.
            LocalizationManager.InitializeIfNeeded();
            foreach (var (term, text) in new[] { ("cat/parts", "Parts"), ("cat/structure", "Structure"), ("cat/motors", "Motors"), ("cat/experimental", "Experimental"),
                ("part/beam", "Steel Beam"), ("part/panel", "Glass Panel"), ("part/servo", "Servo Motor"), ("part/rocket", "Rocket"), ("part/beam/description", "A beam") })
                LocalizationManager.Sources[0].AddTerm(term).Languages[0] = text;
            return Resources.Load<PartsDatabase>("Inventory/PartsDatabase");
        }

        /// <summary>
        /// Shortcut used by the predicates below to compare a node's display-name key with a term.
        /// </summary>
        private static string Key(ITreeNodeData inData) { return inData.GetDisplayNameKey(); }

        /// <summary>
        /// Keeps result order, so the asserts on these arrays check the order of results as well as
        /// which ones are present.
        /// </summary>
        private static string[] Ids(IEnumerable<PartMetadata> inParts) { return inParts.Select(p => p.id).ToArray(); }

        /// <summary>
        /// An inventory item whose hash is computed as the engine does when it saves the asset.
        /// </summary>
        private static InventoryCategory Item(string inId)
        {
            var item = new InventoryCategory();
            // The id is written through JSON into the serialized field. OnBeforeSerialize then
            // derives hashId from it, which the later asserts expect to equal
            // Animator.StringToHash of the id, or 0 for a null id.
            JsonUtility.FromJsonOverwrite("{ \"m_Id\": \"" + inId + "\" }", item);
            ((ISerializationCallbackReceiver)item).OnBeforeSerialize();
            return item;
        }

        /// <summary>
        /// The hot-key database's trunk is branch 0. Branches 1 and 3 and leaves 10, 11 and 13 show
        /// up in every search. Branch 2 and leaf 12 appear only when the boolean argument is true.
        /// </summary>
        [Fact]
        public void TreeDatabase()
        {
            var db = Resources.Load<HotKeysDatabase>("Input/HotKeysDatabase");
            Assert.Equal(new Guid("6f9619ff-8b86-d011-b42d-00cf4fc964ff"), db.id);
            Assert.IsType<DatabaseCategoryNode>(db.Find(1));
            Assert.IsType<HotKeyMetadataNode>(db.Find(10));
            Assert.Null(db.Find(99));
            // The trunk is reachable as the branch with id 0, and FindLeaf by id returns the node
            // carrying that id.
            Assert.Same(db.trunk, db.FindBranch(0));
            Assert.Equal(13, db.FindLeaf(13).id);

            var branches = new List<DatabaseCategoryNode>();
            // With false only branch 1, the trunk's visible child, comes back. With true, branch 2
            // joins it, and the list is cleared in between rather than grown to three entries.
            db.GetChildBranches(branches, false);
            Assert.Equal(new[] { 1 }, branches.Select(b => b.id));
            db.GetChildBranches(branches, true);
            Assert.Equal(new[] { 1, 2 }, branches.Select(b => b.id));
            // The last argument starts the search under branch 1, where the camera branch 3 is the
            // only match.
            db.FindChildBranches(branches, d => Key(d) == "hotkeys/camera", false, db.FindBranch(1));
            Assert.Equal(new[] { 3 }, branches.Select(b => b.id));
            Assert.Equal(3, db.FindBranch(d => Key(d) == "hotkeys/camera", false).id);
            // Branch 2 carries the "hotkeys/hidden" key, so it is found only when the boolean is
            // true and the false search returns null.
            Assert.Null(db.FindBranch(d => Key(d) == "hotkeys/hidden", false));
            Assert.Equal(2, db.FindBranch(d => Key(d) == "hotkeys/hidden", true).id);
            Assert.NotNull(db.FindBranchData(d => Key(d) == "hotkeys/camera", false));

            // A leaf's parent is its branch and a top branch's parent is the trunk. The trunk
            // itself has no parent and gives null.
            Assert.Same(db.FindBranch(1), db.GetParent(db.Find(11)));
            Assert.Same(db.trunk, db.GetParent(db.Find(1)));
            Assert.Null(db.GetParent(db.trunk));

            var leaves = new List<HotKeyMetadataNode>();
            db.GetLeaves(leaves, false);
            Assert.Equal(new[] { 10, 11, 13 }, leaves.Select(l => l.id));
            db.GetLeaves(leaves, true);
            Assert.Equal(4, leaves.Count);
            // Leaves 11 and 12 both use the Control modifier. Leaf 12 is added only by the true
            // search.
            db.FindLeaves(leaves, d => d.hotKey.modifiers == ModifierMask.Control, false);
            Assert.Equal(new[] { 11 }, leaves.Select(l => l.id));
            db.FindLeaves(leaves, d => d.hotKey.modifiers == ModifierMask.Control, true);
            Assert.Equal(new[] { 11, 12 }, leaves.Select(l => l.id));
            // FindLeaf returns the node, so .data is needed to reach the metadata. The
            // non-editable leaf holds CamFocus.
            Assert.Equal(HotKeyCode.CamFocus, db.FindLeaf(d => !d.isEditbale, false).data.hotKey.code);
            Assert.Null(db.FindLeaf(d => d.hotKey.code == HotKeyCode.Redo, false));
            // Redo is found only with true, so it lives on leaf 12. FindLeafData returns the
            // metadata directly, with no node in between.
            Assert.Equal(HotKeyCode.Redo, db.FindLeafData(d => d.hotKey.code == HotKeyCode.Redo, true).hotKey.code);

            var data = new List<HotKeyMetadata>();
            db.FindLeafData(data, d => d.hotKey.key == KeyCode.G, false);
            Assert.Equal(HotKeyCode.GrabTool, data.Single().hotKey.code);
            // Given branch 3 as the start, the search sees only the leaf under the camera branch.
            db.FindLeafData(data, false, db.FindBranch(3));
            Assert.Equal(HotKeyCode.CamFocus, data.Single().hotKey.code);
            // The expected result joins Undo, picked by the leaf predicate, with CamFocus, the
            // leaf under the branch matched by the branch predicate, in that order.
            db.FindLeafDataInclusive(data, b => Key(b) == "hotkeys/camera", l => l.hotKey.code == HotKeyCode.Undo, l => true, false);
            Assert.Equal(new[] { HotKeyCode.Undo, HotKeyCode.CamFocus }, data.Select(d => d.hotKey.code));
            // Depth 2 from the trunk yields GrabTool and Undo. Depth 3 yields only CamFocus, which
            // sits one level deeper under branch 3.
            db.FindLeafDataByDepth(data, db.trunk, 2);
            Assert.Equal(new[] { HotKeyCode.GrabTool, HotKeyCode.Undo }, data.Select(d => d.hotKey.code));
            db.FindLeafDataByDepth(data, db.trunk, 3, false);
            Assert.Equal(new[] { HotKeyCode.CamFocus }, data.Select(d => d.hotKey.code));
        }

        /// <summary>
        /// The parts asset holds beam on both platforms, panel on desktop only and servo on VR
        /// only. Rocket exists in the database but never appears in any enabled result.
        /// </summary>
        [Fact]
        public void InventoryFiltersByPlatformAndLocks()
        {
            var db = Parts();
            Assert.Equal(InventoryID.Parts, db.inventoryId);
            var assets = new List<PartMetadata>();
            db.FindEnabledAssets(assets, AssetPlatformMode.DesktopOnly, Option<LockStateTable>.None);
            Assert.Equal(new[] { "beam", "panel" }, Ids(assets));
            db.FindEnabledAssets(assets, AssetPlatformMode.VROnly, Option<LockStateTable>.None);
            Assert.Equal(new[] { "beam", "servo" }, Ids(assets));

            var table = new LockStateTable();
            // The table is keyed by item metadata, so the hash is first turned back into the
            // beam's entry. Once that entry is locked, beam drops out of every enabled query given
            // this table.
            table.SetState(db.FindAsset(Animator.StringToHash("beam")), LockState.Locked);
            db.FindEnabledAssets(assets, AssetPlatformMode.DesktopAndVR, table);
            Assert.Equal(new[] { "panel", "servo" }, Ids(assets));
            // The preset 1 does not survive the call, which shows the hash overload also clears
            // its output before filling it.
            var hashes = new List<int> { 1 };
            db.FindEnabledAssets(hashes, AssetPlatformMode.DesktopAndVR, table);
            Assert.Equal(new[] { Animator.StringToHash("panel"), Animator.StringToHash("servo") }, hashes);

            var categories = new List<InventoryCategoryNode>();
            db.FindEnabledCategories(categories, AssetPlatformMode.DesktopOnly, Option<LockStateTable>.None);
            Assert.Equal(new[] { "parts", "structure" }, categories.Select(c => c.data.id));
            // The fourth argument names the node the category search starts from; starting at the
            // trunk with VR gives structure and motors.
            db.FindEnabledCategories(categories, AssetPlatformMode.VROnly, Option<LockStateTable>.None, db.trunk);
            Assert.Equal(new[] { "structure", "motors" }, categories.Select(c => c.data.id));

            // HasAsset is true for rocket even though no platform enables it; it only checks that
            // the hash is known to the database.
            Assert.True(db.HasAsset(Animator.StringToHash("rocket")));
            Assert.False(db.HasAsset(Animator.StringToHash("wheel")));
            Assert.True(db.FindAsset(Animator.StringToHash("panel")).isCosmetic);
        }

        /// <summary>
        /// "MOTOR" matches "Servo Motor", so matching ignores case. "struct" matches beam and
        /// panel, whose own names lack it, so the match reaches items through the "Structure"
        /// category text. Rocket stays out because it is never enabled.
        /// </summary>
        [Fact]
        public void InventoryTextSearch()
        {
            var db = Parts();
            var assets = new List<PartMetadata>();
            db.FindEnabledAssets(assets, "MOTOR", p => true, AssetPlatformMode.DesktopAndVR, Option<LockStateTable>.None);
            Assert.Equal(new[] { "servo" }, Ids(assets));
            db.FindEnabledAssets(assets, "struct", p => true, AssetPlatformMode.DesktopAndVR, Option<LockStateTable>.None);
            Assert.Equal(new[] { "beam", "panel" }, Ids(assets));
            // The predicate is applied on top of the text match, so the cosmetic panel is dropped
            // here.
            db.FindEnabledAssets(assets, "struct", p => !p.isCosmetic, AssetPlatformMode.DesktopAndVR, Option<LockStateTable>.None);
            Assert.Equal(new[] { "beam" }, Ids(assets));
            db.FindEnabledAssets(assets, "rocket", p => true, AssetPlatformMode.DesktopAndVR, Option<LockStateTable>.None);
            Assert.Empty(assets);
        }

        [Fact]
        public void InventoryLockStates()
        {
            var db = Parts();
            var table = new LockStateTable();
            // Items are given by id string, and "unknown" is passed over without error.
            // Experimental is listed but stays Unlocked, as the assert after it expects.
            db.SetItemStates(table, new[] { "beam", "motors", "parts", "unknown", "experimental" }, LockState.Locked);
            Assert.Equal(LockState.Locked, table.GetState(Animator.StringToHash("beam")));
            Assert.Equal(LockState.Locked, table.GetState(Animator.StringToHash("motors")));
            Assert.Equal(LockState.Locked, table.GetState(Animator.StringToHash("parts")));
            Assert.Equal(LockState.Unlocked, table.GetState(Animator.StringToHash("experimental")));
            var categories = new List<InventoryCategoryNode>();
            // With the parts and motors categories locked, structure is the only enabled category
            // left.
            db.FindEnabledCategories(categories, AssetPlatformMode.DesktopAndVR, table);
            Assert.Equal(new[] { "structure" }, categories.Select(c => c.data.id));

            // Structure becomes New while experimental keeps its Unlocked state.
            db.SetCategoryLockStates(table, LockState.New);
            Assert.Equal(LockState.New, table.GetState(Animator.StringToHash("structure")));
            Assert.Equal(LockState.Unlocked, table.GetState(Animator.StringToHash("experimental")));

            table.LockAll();
            // After LockAll, UnlockTable unlocks the database's items such as servo but leaves
            // experimental Locked.
            db.UnlockTable(table);
            Assert.Equal(LockState.Unlocked, table.GetState(Animator.StringToHash("servo")));
            Assert.Equal(LockState.Locked, table.GetState(Animator.StringToHash("experimental")));
        }

        [Fact]
        public void InventoryGroupsAndCategories()
        {
            // Called only for its localization terms; the group asset is loaded separately.
            Parts();
            var group = Resources.Load<InventoryGroup>("Inventory/InventoryGroup");
            // The group's title is the localized name of its first item. Its description and icon
            // are expected to stay null, while the item's own description comes from the
            // "part/beam/description" term.
            Assert.Equal("Steel Beam", group.title);
            Assert.Null(group.description);
            Assert.IsType<PartMetadata>(group.items[0]);
            Assert.Equal("A beam", group.items[0].description);
            Assert.Null(group.icon);

            var category = Item("wheels");
            Assert.Equal(Animator.StringToHash("wheels"), category.hashId);
            Assert.NotEqual(0, category.hashId);
            Assert.Equal(0, Item(null).hashId);
            // Building a node from another with a term keeps the category's id and hash but takes
            // its display name from that term.
            var localized = new InventoryCategoryNode(new InventoryCategoryNode() { data = category }, "cat/parts");
            Assert.Equal(("Parts", "wheels", category.hashId), (localized.data.displayName, localized.data.id, localized.data.hashId));
        }

        [Fact]
        public void LockStateTable()
        {
            var beam = Item("beam");
            var panel = Item("panel");
            var table = new LockStateTable();
            var heard = new List<string>();
            // The listener reads the state when it is called, so "beam Locked" shows notification
            // happens after the new state is stored.
            table.notificationSystem.AddListener(beam.hashId, () => heard.Add("beam " + table.GetState(beam)));

            Assert.Equal(LockState.Unlocked, table.GetState(beam));
            // SetState reports whether the state changed, so repeating Locked returns false and
            // notifies no one.
            Assert.True(table.SetState(beam, LockState.Locked));
            Assert.False(table.SetState(beam, LockState.Locked));
            Assert.Equal(new[] { "beam Locked" }, heard);
            // Passing false applies the change without calling the beam listener, leaving heard at
            // one entry.
            Assert.True(table.SetState(beam, LockState.New, false));
            Assert.Single(heard);

            int changes = 0;
            table.onChanged += () => changes++;
            // A bulk change raises onChanged once for both items.
            Assert.True(table.SetStates(new IInventoryMetadata[] { beam, panel }, LockState.Gift));
            Assert.Equal(1, changes);
            var ids = new List<int>();
            table.GetIds(ids, s => s == LockState.Gift);
            Assert.Equal(2, ids.Count);

            // ClearStates drops every entry, notifies beam's listener, which now reads Unlocked,
            // and raises onChanged again. On an empty table it returns false.
            Assert.True(table.ClearStates());
            Assert.Equal("beam Unlocked", heard.Last());
            Assert.Equal(2, changes);
            table.GetIds(ids, s => true);
            Assert.Empty(ids);
            Assert.False(table.ClearStates());

            table.SetState(beam, LockState.Gift);
            LockState seenOnChange = LockState.Unlocked;
            table.onChanged += () => seenOnChange = table.GetState(panel);
            // The onChanged handler already sees panel as Locked, although panel had no entry
            // since the clear. So LockAll stores its state before raising onChanged, and it also
            // covers items the table never listed.
            Assert.True(table.LockAll());
            Assert.Equal(LockState.Locked, seenOnChange);
            Assert.Equal("beam Locked", heard.Last());
            Assert.Equal(LockState.Locked, table.GetState(panel));
            Assert.True(table.SetState(panel, LockState.Unlocked));
            // Unlocking panel by hand makes it the exception, while beam stays locked in the
            // lock-state set.
            Assert.False(table.GetLockStateSet().IsLocked(panel.hashId));
            Assert.True(table.GetLockStateSet().IsLocked(beam.hashId));

            int before = changes;
            // UnlockAll(true) raises onChanged once. Between them, the single SetState and the
            // plain UnlockAll that follow add one more change and one listener call.
            table.UnlockAll(true);
            Assert.Equal(LockState.Unlocked, table.GetState(beam));
            Assert.Equal(before + 1, changes);
            table.SetState(beam, LockState.Locked);
            int heardBefore = heard.Count;
            table.UnlockAll();
            Assert.Equal((before + 2, heardBefore + 1), (changes, heard.Count));
            // The first removal for beam's id reports true, and a repeat reports false.
            Assert.True(table.notificationSystem.RemoveListener(beam.hashId, heard.Clear));
            Assert.False(table.notificationSystem.RemoveListener(beam.hashId, heard.Clear));
        }

        [Fact]
        public void LockStateSubTablesCopiesAndSaves()
        {
            var beam = Item("beam");
            var panel = Item("panel");
            var table = new LockStateTable();
            table.SetState(beam, LockState.Locked);
            // The sub-table records the states of just these items at this moment: beam Locked and
            // panel at its default. Later changes to the table do not reach it.
            var sub = table.GetSubTable(new IInventoryMetadata[] { beam, panel });
            table.ClearStates();
            table.PartialCopy(sub);
            Assert.Equal(LockState.Locked, table.GetState(beam));
            Assert.Equal(LockState.Unlocked, table.GetState(panel));
            table.SetState(beam, LockState.Gift);
            // PartialCopy writes the recorded states back over the current ones, so beam's Gift
            // returns to Locked.
            table.PartialCopy(sub);
            Assert.Equal(LockState.Locked, table.GetState(beam));

            var copy = new LockStateTable();
            int heard = 0;
            copy.notificationSystem.AddListener(beam.hashId, () => heard++);
            // Passing true makes Copy notify copy's own listeners, so heard counts one. After that
            // the two tables change independently.
            copy.Copy(table, true);
            Assert.Equal(1, heard);
            copy.SetState(beam, LockState.New);
            Assert.Equal(2, heard);
            Assert.Equal(LockState.Locked, table.GetState(beam));
            Assert.Equal(LockState.New, copy.GetState(beam));

            string text = Serializer.Write(copy);
            var loaded = new LockStateTable();
            // The loaded table is separate from copy: changing it leaves copy's beam at New.
            Serializer.Read(ref loaded, text);
            Assert.Equal(LockState.New, loaded.GetState(beam));
            Assert.True(loaded.SetState(beam, LockState.Unlocked));
            Assert.Equal(LockState.New, copy.GetState(beam));

            // After the switch, loaded raises copy's listeners, so beam's listener counts its
            // third call.
            loaded.SwitchNotificationSystem(copy);
            loaded.SetState(beam, LockState.Gift);
            Assert.Equal(3, heard);

            table.LockAll();
            table.SetState(panel, LockState.Unlocked);
            var reloaded = new LockStateTable();
            // The LockAll default and the one Unlocked exception both survive saving, so a fresh
            // table reads beam Locked and panel Unlocked.
            Serializer.Read(ref reloaded, Serializer.Write(table));
            Assert.Equal((LockState.Locked, LockState.Unlocked), (reloaded.GetState(beam), reloaded.GetState(panel)));
        }
    }
}
