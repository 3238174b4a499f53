/*
 * Dictionary wrapper that BeauData can serialize when both keys and values are ISerializedObject.
 * Writing turns each entry into a SerializableProduct carrying the configured key and value tags
 * and stores the list under "keyValuePairs". Reading loads that list and builds a new dictionary
 * from it. Version reports 1 for BeauData's versioning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeauData;

namespace Serializable
{
    public class SerializableDictionary<Tkey,Tvalue> : ISerializedObject, ISerializedVersion  where Tvalue : ISerializedObject where Tkey : ISerializedObject
    {
        /// <summary>
        /// Tag names handed to each pair; in text formats they become the field names for key and
        /// value.
        /// </summary>
        private readonly string m_KeyTag;
        private readonly string m_ValueTag;
        public Tvalue this[Tkey key] {
            get {
                return this.m_Dict[key];
            }
            set {
                this.m_Dict[key] = value;
            }
        }
        private Dictionary<Tkey, Tvalue> m_Dict = new Dictionary<Tkey, Tvalue>();

        public SerializableDictionary() {
            this.m_Dict = new Dictionary<Tkey, Tvalue>();
            m_KeyTag = "key";
            m_ValueTag = "value";
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so changes made through either side are shared
        /// until a read replaces m_Dict.
        /// </summary>
        public SerializableDictionary(Dictionary<Tkey, Tvalue> inDict) {
            this.m_Dict = inDict;
            m_KeyTag = "key";
            m_ValueTag = "value";
        }

        public SerializableDictionary(Dictionary<Tkey, Tvalue> inDict, string inKeyTag, string inValueTag) {
            this.m_Dict = inDict;
            m_KeyTag = inKeyTag;
            m_ValueTag = inValueTag;
        }

        /// <summary>
        /// Copies the other's entries into a new dictionary; the keys and values themselves are not
        /// cloned.
        /// </summary>
        public SerializableDictionary(SerializableDictionary<Tkey, Tvalue> inOther) {
            this.m_Dict = new Dictionary<Tkey, Tvalue>(inOther.m_Dict);
            m_KeyTag = inOther.m_KeyTag;
            m_ValueTag = inOther.m_ValueTag;
        }

        public SerializableDictionary(SerializableDictionary<Tkey, Tvalue> inOther, string inKeyTag, string inValueTag) {
            this.m_Dict = new Dictionary<Tkey, Tvalue>(inOther.m_Dict);
            m_KeyTag = inKeyTag;
            m_ValueTag = inValueTag;
        }

        public ushort Version => 1;

        public Dictionary<Tkey, Tvalue> dict => this.m_Dict;

        public void Serialize(Serializer ioSerializer)
        {
            if (ioSerializer.IsWriting){
                var arr = this.m_Dict.Keys.Select(key => new SerializableProduct<Tkey, Tvalue>(key, this.m_Dict[key], m_KeyTag, m_ValueTag)).ToList();
                ioSerializer.ObjectArray("keyValuePairs", ref arr);
            } else if (ioSerializer.IsReading){
                var arr = new List<SerializableProduct<Tkey, Tvalue>>();
                ioSerializer.ObjectArray("keyValuePairs", ref arr);
                // A fresh dictionary is built, so a dictionary passed to a constructor no longer
                // reflects this object after loading. A repeated key keeps the last pair read.
                this.m_Dict = new Dictionary<Tkey,Tvalue>();
                foreach (var item in arr)
                {
                    this.m_Dict[item.outLeft] = item.outRight;
                }
            }
        }

        private SerializableProduct<Tkey, Tvalue> ToProduct(Tkey key) => new SerializableProduct<Tkey, Tvalue>(key, this.m_Dict[key], m_KeyTag, m_ValueTag);
    }
}
