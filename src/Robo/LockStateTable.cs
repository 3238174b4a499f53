using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Algebraic;
using BeauData;
using UnityEngine;
using UnityEngine.Events;

namespace Robo {
    /// <summary>
    /// Lock state for an inventory item.
    /// </summary>
    public partial class LockStateTable : ISerializedObject, ISerializedVersion {
        /// <summary>
        /// Only items whose state differs from the default are stored; an item absent from this map
        /// reads as the default state.
        /// </summary>
        private Dictionary<int, LockStateEntry> m_States = new Dictionary<int, LockStateEntry>();
        private LockState m_defaultLockState;
        /// <summary>
        /// A struct that wraps a dictionary, so copies of it share the same listener map.
        /// </summary>
        private LockNotificationSystem m_NotificationSystem = LockNotificationSystem.Create();

        /// <summary>
        /// Notification system for individual inventory items
        /// </summary>
        public LockNotificationSystem notificationSystem {
            get {
                return m_NotificationSystem;
            }
        }

        public delegate void ChangedDelegate();

        /// <summary>
        /// Invoked whenever the lock state is changed.
        /// </summary>
        public event ChangedDelegate onChanged;

        /// <summary>
        /// Serialization version.
        /// </summary>
        ushort ISerializedVersion.Version {
            get { return 2; }
        }

        /// <summary>
        /// Serializes an object.
        /// </summary>
        void ISerializedObject.Serialize(Serializer ioSerializer) {
            // The default lock state is saved from version 2; older data keeps the current default.
            ioSerializer.ObjectMap("states", ref m_States);
            if (ioSerializer.ObjectVersion >= 2) {
                ioSerializer.Enum("defaultLockState", ref m_defaultLockState);
            }
        }

        /// <summary>
        /// Returns the lock state of the given inventory item.
        /// </summary>
        public LockState GetState(IInventoryMetadata inData) {
            // Items with no stored entry fall back to the current default state.
            return m_States.KFind(inData.hashId, (a) => a.state, (_) => m_defaultLockState);
        }

        /// <summary>
        /// Returns the lock state of the given inventory item.
        /// </summary>
        public LockState GetState(int inId) {
            return m_States.KFind(inId, (a) => a.state, (_) => m_defaultLockState);
        }

        /// <summary>
        /// Sets the lock state of the given inventory item.
        /// </summary>
        /// <returns>If the lock state was altered.</returns>
        public bool SetState(IInventoryMetadata inData, LockState inState) {
            return SetState(inData.hashId, inState, m_defaultLockState);
        }

        /// <summary>
        /// Sets the lock state of the given inventory item.
        /// </summary>
        /// <returns>If the lock state was altered.</returns>
        public bool SetState(IInventoryMetadata inData, LockState inState, bool inNotify) {
            return SetState(inData.hashId, inState, m_defaultLockState, inNotify);
        }

        private bool SetState(int inId, LockState inState, LockState inDefaultState) {
            return SetState(inId, inState, inDefaultState, true);
        }

        /// <summary>
        /// Keeps the sparse rule: setting an item to the default removes its entry, and setting a
        /// non-default state adds one.
        /// </summary>
        private bool SetState(int inId, LockState inState, LockState inDefaultState, bool inNotify) {
            bool changed = false;
            m_States.FindOrNot(inId).Match(
                (entry) => {
                    // Returns false when the state is already the requested one, so no event fires
                    // for a repeated set.
                    if (entry.state != inState) {
                        if (inState == inDefaultState) {
                            m_States.Remove(inId);
                        }
                        else {
                            entry.state = inState;
                        }
                        changed = true;
                    }
                },
                () => {
                    if (inState != inDefaultState) {
                        m_States.Add(inId, new LockStateEntry(inId, inState));
                        changed = true;
                    }
                });

            if (inNotify & changed) {
                m_NotificationSystem.Invoke(inId);
                if (onChanged != null)
                    onChanged();
            }

            return changed;
        }

        /// <summary>
        /// Sets the lock state of the given inventory items.
        /// </summary>
        /// <returns>If the lock state for one or more items was altered.</returns>
        public bool SetStates(IEnumerable<IInventoryMetadata> inData, LockState inState) {
            bool changed = false;
            foreach (var data in inData) {
                // Per-item notification is suppressed inside SetState and done here, so onChanged
                // fires once for the whole batch instead of once per item.
                var itemChanged = SetState(data.hashId, inState, m_defaultLockState, false);
                if (itemChanged) {
                    notificationSystem.Invoke(data.hashId);
                }
                changed |= itemChanged;
            }

            if (changed && onChanged != null) {
                onChanged();
            }

            return changed;
        }

        /// <summary>
        /// Clears all states back to the default.
        /// </summary>
        public bool ClearStates() {
            // Also counts as a change when only the default was not Unlocked, even with an empty
            // map.
            bool changed = m_States.Count > 0 || m_defaultLockState != LockState.Unlocked;
            m_defaultLockState = LockState.Unlocked;
            // Listeners run after the map is cleared, so a listener reading a state sees the new
            // value.
            List<int> ids = m_States.Keys.ToList();
            m_States.Clear();
            ids.ForEach(notificationSystem.Invoke);

            if (changed && onChanged != null) {
                onChanged();
            }

            return changed;
        }

        /// <summary>
        /// Locks all inventory items.
        /// </summary>
        public bool LockAll() {
            bool changed = m_States.Count > 0 || m_defaultLockState != LockState.Locked;
            // Handlers and the listeners of the items that had entries are told once the default
            // is Locked.
            List<int> ids = m_States.Keys.ToList();
            m_States.Clear();
            m_defaultLockState = LockState.Locked;
            if (changed && onChanged != null) {
                onChanged();
            }
            ids.ForEach(m_NotificationSystem.Invoke);
            return changed;
        }

        /// <summary>
        /// Unlocks all inventory items.
        /// </summary>
        public void UnlockAll(bool inDispatchOnChange = false) {
            bool changed = m_States.Count > 0 || m_defaultLockState != LockState.Unlocked;
            // Ids are copied first because the map is cleared; they are notified after the reset.
            List<int> ids = m_States.Keys.ToList();
            m_States.Clear();
            m_defaultLockState = LockState.Unlocked;
            if (inDispatchOnChange && changed && onChanged != null) {
                onChanged();
            }
            ids.ForEach(m_NotificationSystem.Invoke);
        }

        /// <summary>
        /// Switches the notification system to the given other system.
        /// </summary>
        public void SwitchNotificationSystem(LockStateTable inOther) {
            // Swaps rather than copies, so each table keeps a live set of listeners, now the other
            // table's.
            var system = notificationSystem;
            m_NotificationSystem = inOther.m_NotificationSystem;
            inOther.m_NotificationSystem = system;
        }

        #region Sub Tables

        /// <summary>
        /// States of a chosen set of items, taken by GetSubTable and put back by PartialCopy.
        /// </summary>
        public interface SubTable { }

        /// <summary>
        /// Creates a sub lock-table.
        /// </summary>
        public SubTable GetSubTable(IEnumerable<IInventoryMetadata> inData) {
            // Every requested id gets an entry, holding either its stored state or the current
            // default, so the sub-table records effective states.
            var result = new SubTableImpl();
            foreach (var id in inData.Select((a) => a.hashId)) {
                m_States.KFind(id, (entry) => {
                    result[id] = new LockStateEntry(id, entry.state);
                }, () => {
                    result[id] = new LockStateEntry(id, m_defaultLockState);
                });
            }
            return result;
        }

        /// <summary>
        /// PartialCopy only accepts this type; any other SubTable is rejected with a warning.
        /// </summary>
        private class SubTableImpl : Dictionary<int, LockStateEntry>, SubTable {
            public Dictionary<int, LockStateEntry> GetStates() {
                return this;
            }
        }

        #endregion // Sub Tables

        #region Lock Set

        /// <summary>
        /// Creates a LockStateSet which describes all non-default
        /// lock states in this table.
        /// </summary>
        public ReadonlyLockStateSet GetLockStateSet() {
            HashSet<int> lockSet = new HashSet<int>();
            // Only Locked and Unlocked are expected as defaults; any other value is treated as
            // unlocked below.
            if (m_defaultLockState != LockState.Locked && m_defaultLockState != LockState.Unlocked) {
                Debug.LogWarning(string.Format("[LockStateTable] Default Lock State set to intermediate value: {0}.", m_defaultLockState));
            }

            bool IsLocked(LockState state) { return state == LockState.Locked; } 
            foreach (var entry in m_States.Values) {
                // Records only the exceptions to the default: with default Locked the set holds
                // unlocked ids, otherwise it holds locked ids.
                if (IsLocked(entry.state) != IsLocked(m_defaultLockState)) {
                    lockSet.Add(entry.id);
                }
            }

            return new ReadonlyLockStateSet(lockSet, IsLocked(m_defaultLockState));
        }

        #endregion // Lock Set

        /// <summary>
        /// Full copy.
        /// </summary>
        public void Copy(LockStateTable inOther, bool inNotify = false) {
            // Ids stored here but missing from, or unequal in, the other table.
            var difference = from pair in m_States where !inOther.m_States.ContainsKey(pair.Key) || !inOther.m_States[pair.Key].Equals(pair.Value) select pair;
            // Ids stored only in the other table; together with the line above this forms the set
            // of ids to notify.
            var differentOrMissing = from pair in inOther.m_States where !m_States.ContainsKey(pair.Key) select pair;
            // Materialised now because the lazy queries read m_States, which is cleared just
            // below.
            difference = difference.Concat(differentOrMissing).ToList();
            
            m_States.Clear();
            foreach (var pair in inOther.m_States) {
                // Each table keeps its own entries, so a later SetState changes only one.
                m_States[pair.Key] = new LockStateEntry(pair.Key, pair.Value.state);
            }
            m_defaultLockState = inOther.m_defaultLockState;

            if (inNotify) {
                foreach (var id in difference.Select((pair) => { return pair.Key; })) {
                    notificationSystem.Invoke(id);
                }
                
                if (onChanged != null)
                    onChanged();
            }
        }

        /// <summary>
        /// Partial copy.
        /// </summary>
        public void PartialCopy(SubTable inSub) {
            var sub = inSub as SubTableImpl;
            if (sub != null) {
                foreach (var pair in sub) {
                    // Writes each state directly, skipping the default check, the removal rule and
                    // every notification.
                    m_States[pair.Key] = new LockStateEntry(pair.Key, pair.Value.state);
                }
            }
            else {
                Debug.LogWarning("[LockStateTable] SubTable has been implemented an additional class or PartialCopy has been pass invalid data.");
            }
        }
        
        #region LockNotificationSystem

        public struct LockNotificationSystem {
            /// <summary>
            /// Each id maps to its event and a count of AddListener calls, used to know when the
            /// entry can be dropped.
            /// </summary>
            private Dictionary<int, System.Tuple<UnityEvent, int>> m_Events;

            public void InvokeAll() {
                // Invoke must not add or remove listeners for other ids, since that would modify
                // the dictionary during this enumeration.
                foreach (var k in m_Events.Keys) {
                    Invoke(k);
                }
            }

            public static LockNotificationSystem Create() {
                return new LockNotificationSystem() { m_Events = new Dictionary<int, Tuple<UnityEvent, int>>() };
            }

            public void AddListener(int inId, UnityAction inListener) {
                if (!m_Events.ContainsKey(inId)) {
                    m_Events[inId] = Tuple.Create(new UnityEvent(), 0);
                }

                // The tuple is immutable, so the count is stored by replacing the tuple.
                m_Events[inId] = Tuple.Create(m_Events[inId].Item1, m_Events[inId].Item2 + 1);
                m_Events[inId].Item1.AddListener(inListener);
            }

            public void Invoke(int inId) {
                if (m_Events.ContainsKey(inId)) {
                    m_Events[inId].Item1.Invoke();
                }
            }

            public bool RemoveListener(int inId, UnityAction inListener) {
                if (!m_Events.ContainsKey(inId)) {
                    return false;
                }

                var (evt, count) = m_Events[inId];
                evt.RemoveListener(inListener);
                count--;

                // The entry is dropped when the count reaches zero, even if the removed listener
                // had never been added.
                if (count <= 0) {
                    m_Events.Remove(inId);
                }
                else {
                    m_Events[inId] = Tuple.Create(evt, count);
                }

                return true;
            }
        }
        #endregion // LockNotificationSystem
        #region Lock Table Helper Methods 

        /// <summary>
        /// Only stored entries are visited; items sitting at the default state are never reported.
        /// </summary>
        public void GetIds(List<int> ids, Func<LockState, bool> filter) {
            ids.Clear();
            foreach (var s in m_States.Values) {
                if (filter(s.state)) {
                    ids.Add(s.id);
                }
            }
        }

        #endregion // Helper Methods

        private class LockStateEntry : ISerializedObject, ISerializedVersion {
            public int id;
            public LockState state;

            public LockStateEntry(int id, LockState state) {
                this.id = id;
                this.state = state;
            }

            /// <summary>
            /// Serialization version.
            /// </summary>
            ushort ISerializedVersion.Version {
                get { return 1; }
            }

            /// <summary>
            /// Serializes an object.
            /// </summary>
            void ISerializedObject.Serialize(Serializer ioSerializer) {
                ioSerializer.Serialize("id", ref id);
                ioSerializer.Enum("state", ref state);
            }
        }
    }
}
