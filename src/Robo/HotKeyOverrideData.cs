/*
 * Wraps the list of HotKey values that differ from the database defaults so it can be saved as a
 * versioned BeauData object. HotKeyBindings builds it in GetOverrides and reads it back in its
 * constructor.
 */
using BeauData;
using System;
using System.Collections.Generic;

namespace Robo
{
    /// <summary>
    /// Stores override data for hot keys.
    /// </summary>
    public class HotKeyOverrideData : ISerializedObject, ISerializedVersion
    {
        private List<HotKey> m_Overrides;

        public IReadOnlyList<HotKey> overrides
        {
            get { return m_Overrides; }
        }

        /// <summary>
        /// m_Overrides stays null until Serialize fills it, so overrides can return null on a fresh
        /// instance.
        /// </summary>
        public HotKeyOverrideData() { }

        public HotKeyOverrideData(IEnumerable<HotKey> inOverrides)
        {
            m_Overrides = new List<HotKey>(inOverrides);
        }

        public ushort Version
        {
            get { return 1; }
        }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.ObjectArray("overrides", ref m_Overrides);
        }
    }
}
