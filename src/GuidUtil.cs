/*
 * Turns a GUID string into the hyphenated "D" form, and wraps Guid in a struct that BeauData can
 * serialize under the key "guid". Implicit conversions go both ways, so callers can pass either
 * type.
 */
using System;
using BeauData;

public static class GuidUtil {
    public static string HyphenateGuid(string unhyphenatedGuid)
    {
        // Guid.Parse accepts any standard GUID format, so hyphenated input also works; "D" prints
        // 32 hex digits in 8-4-4-4-12 groups.
        var guid = Guid.Parse(unhyphenatedGuid);
        return guid.ToString("D");
    }

    public struct SerializableGuid : ISerializedObject {
        private Guid m_Guid;

        public Guid guid => m_Guid;

        public SerializableGuid(Guid inGuid) { m_Guid = inGuid; }

        public static implicit operator Guid (SerializableGuid serializedGuid) { return serializedGuid.guid; }

        public static implicit operator SerializableGuid (Guid guid) { return new SerializableGuid (guid); }

        void ISerializedObject.Serialize (Serializer ioSerializer)
        {
            ioSerializer.Serialize("guid", ref m_Guid);
        }
    }
}
