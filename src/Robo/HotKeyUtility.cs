/*
 * Builds the live hot key table. HotKeyBindings takes every leaf HotKeyMetadata from a
 * HotKeysDatabase and stores its default binding per HotKeyCode with SetReadValue, then applies
 * saved overrides through the Value setter. GetOverrides returns only bindings whose isRead flag
 * is false, and Reset writes the database defaults back. KeyConflictInfo is a plain record holding
 * a conflict count, one index and an alternate-key flag.
 */
using BeauData;
using BeauPools;
using BeauUtil;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Robo
{
    public struct KeyConflictInfo
    {
        public int numberOfConflicts;
        public int singleConflictIndex;
        public bool isAlt;
        public KeyConflictInfo(int numberOfConflicts, int singleConflictIndex, bool isAlt)
        {
            this.numberOfConflicts = numberOfConflicts;
            this.singleConflictIndex = singleConflictIndex;
            this.isAlt = isAlt;
        }
    }
    
    public class HotKeyBindings
    {
        private Dictionary<HotKeyCode, HotKeyProperty> m_HotKeys;
        private ReadOnlyDictionary<HotKeyCode, HotKeyProperty> m_HotKeysRO;

        public ReadOnlyDictionary<HotKeyCode, HotKeyProperty> hotKeys
        {
            // The wrapper is created on first access and cached. It wraps m_HotKeys rather than
            // copying it, so later changes to the table show through.
            get { return m_HotKeysRO ?? (m_HotKeysRO = new ReadOnlyDictionary<HotKeyCode, HotKeyProperty>(m_HotKeys)); }
        }

        public HotKeyBindings(HotKeysDatabase inDatabase, HotKeyOverrideData inOverrideData)
        {
            using(PooledList<HotKeyMetadata> list = PooledList<HotKeyMetadata>.Create())
            {
                inDatabase.GetLeafData(list, false);
                m_HotKeys = new Dictionary<HotKeyCode, HotKeyProperty>(list.Count);
                for (int i = 0, length = list.Count; i < length; ++i)
                {
                    HotKeyProperty prop = new HotKeyProperty();
                    prop.SetReadValue(list[i].hotKey);

                    // On a duplicate code the error is logged and the first entry wins; the later
                    // entry's property is discarded.
                    if (m_HotKeys.ContainsKey(list[i].hotKey.code))
                    {
                        UnityEngine.Debug.LogError(string.Format("[{0}] Duplicate HotKeyCode in HotKeysDatabase: {1}", GetType(), list[i].hotKey.code));
                    }
                    else
                    {
                        m_HotKeys.Add(list[i].hotKey.code, prop);
                    }
                }
            }

            // Null override data is allowed, and override codes not in the table are ignored.
            // Assigning Value instead of calling SetReadValue leaves these bindings for
            // GetOverrides to report.
            if (inOverrideData != null)
            {
                var overrides = inOverrideData.overrides;
                for (int i = 0, length = overrides.Count; i < length; ++i)
                {
                    HotKeyProperty binding;
                    if (m_HotKeys.TryGetValue(overrides[i].code, out binding))
                    {
                        binding.Value = overrides[i];
                    }
                }
            }
        }

        public HotKeyOverrideData GetOverrides()
        {
            using (PooledList<HotKey> list = PooledList<HotKey>.Create())
            {
                foreach(var kv in m_HotKeys)
                {
                    var prop = kv.Value;
                    if (!prop.isRead)
                    {
                        list.Add(prop.Value);
                    }
                }

                // Returns null rather than an empty object when every binding still matches its
                // default.
                return list.Count == 0 ? null : new HotKeyOverrideData(list);
            }
        }

        public void Reset(HotKeysDatabase inDatabase)
        {
            using (PooledList<HotKeyMetadata> list = PooledList<HotKeyMetadata>.Create())
            {
                inDatabase.GetLeafData(list, false);
                // Codes missing from the table are not added, so Reset only restores bindings that
                // existed when this object was built.
                for (int i = 0, length = list.Count; i < length; ++i)
                {
                    HotKeyProperty binding;
                    if (m_HotKeys.TryGetValue(list[i].hotKey.code, out binding))
                    {
                        binding.SetReadValue(list[i].hotKey);
                    }
                }
            }
        }
    }
}
