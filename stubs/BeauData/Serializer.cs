// Stand-in for the BeauData save-data serializer: one JSON format on Newtonsoft.Json. Write gives
// the text of an object and Read fills an object from it. Each object is stored with its version
// ("$version") and, where it is not of the declared type, its type ("$type").
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BeauData
{
    public interface ISerializedObject
    {
        void Serialize(Serializer ioSerializer);
    }

    public interface ISerializedVersion
    {
        ushort Version { get; }
    }

    public enum FieldOptions
    {
        None = 0,
        Optional = 1
    }

    /// <summary>
    /// Reads or writes one object tree. A key missing from the data leaves the value as it was.
    /// </summary>
    public sealed class Serializer
    {
        private const string k_VersionKey = "$version";
        private const string k_TypeKey = "$type";

        private readonly bool m_Reading;
        private JObject m_Current;
        private ushort m_Version;

        private Serializer(bool inReading)
        {
            m_Reading = inReading;
        }

        public bool IsReading { get { return m_Reading; } }
        public bool IsWriting { get { return !m_Reading; } }
        /// <summary>
        /// Always false in this stub, which writes only JSON; BeauData answers by the format in
        /// use, which can be binary.
        /// </summary>
        public bool IsBinary() { return false; }

        /// <summary>
        /// Version of the object being read or written: its Version when writing, the stored one
        /// when reading, 1 for an object without ISerializedVersion.
        /// </summary>
        public ushort ObjectVersion { get { return m_Version; } }

        static public string Write<T>(T inObject) where T : ISerializedObject
        {
            return new Serializer(false).WriteObject(ref inObject, typeof(T)).ToString();
        }

        static public void Read<T>(ref T ioObject, string inText) where T : ISerializedObject
        {
            new Serializer(true).ReadObject(JToken.Parse(inText), ref ioObject);
        }

        #region Values

        public void Serialize(string inKey, ref bool ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref int ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref uint ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref ulong ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref float ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref string ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref Guid ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref Color ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref Vector3 ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref Quaternion ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }
        public void Serialize(string inKey, ref Bounds ioValue, FieldOptions inOptions = FieldOptions.None) { Value(inKey, ref ioValue); }

        /// <summary>
        /// Stores the enum's number.
        /// </summary>
        public void Enum<T>(string inKey, ref T ioValue, FieldOptions inOptions = FieldOptions.None) where T : System.Enum
        {
            JToken token;
            if (!m_Reading)
                m_Current[inKey] = Convert.ToInt64(ioValue);
            else if (m_Current.TryGetValue(inKey, out token))
                ioValue = (T)System.Enum.ToObject(typeof(T), (long)token);
        }

        private void Value<T>(string inKey, ref T ioValue)
        {
            JToken token;
            if (!m_Reading)
                m_Current[inKey] = ToToken(ioValue);
            else if (m_Current.TryGetValue(inKey, out token))
                ioValue = (T)FromToken(token, typeof(T));
        }

        static private JToken ToToken(object inValue)
        {
            switch (inValue)
            {
                case null: return JValue.CreateNull();
                case Guid guid: return guid.ToString();
                case Color c: return new JArray(c.r, c.g, c.b, c.a);
                case Vector3 v: return new JArray(v.x, v.y, v.z);
                case Quaternion q: return new JArray(q.x, q.y, q.z, q.w);
                case Bounds b: return new JArray(ToToken(b.center), ToToken(b.extents));
                default: return JToken.FromObject(inValue);
            }
        }

        static private object FromToken(JToken inToken, Type inType)
        {
            if (inToken.Type == JTokenType.Null)
                return inType.IsValueType ? Activator.CreateInstance(inType) : null;
            if (inType == typeof(Color))
                return new Color((float)inToken[0], (float)inToken[1], (float)inToken[2], (float)inToken[3]);
            if (inType == typeof(Vector3))
                return new Vector3((float)inToken[0], (float)inToken[1], (float)inToken[2]);
            if (inType == typeof(Quaternion))
                return new Quaternion((float)inToken[0], (float)inToken[1], (float)inToken[2], (float)inToken[3]);
            if (inType == typeof(Bounds))
                return new Bounds() { center = (Vector3)FromToken(inToken[0], typeof(Vector3)), extents = (Vector3)FromToken(inToken[1], typeof(Vector3)) };
            return inToken.ToObject(inType);
        }

        #endregion // Values

        #region Objects

        /// <summary>
        /// A nested object. Reading fills the given value, or creates one where it is null.
        /// </summary>
        public void Object<T>(string inKey, ref T ioValue, FieldOptions inOptions = FieldOptions.None) where T : ISerializedObject
        {
            JToken token;
            if (!m_Reading)
                m_Current[inKey] = WriteObject(ref ioValue, typeof(T));
            else if (m_Current.TryGetValue(inKey, out token))
                ReadObject(token, ref ioValue);
        }

        /// <summary>
        /// A list of plain values, read into the given list where it is not null.
        /// </summary>
        public void Array<T>(string inKey, ref List<T> ioList, FieldOptions inOptions = FieldOptions.None)
        {
            List(inKey, ref ioList, (T item) => ToToken(item), (JToken token) => (T)FromToken(token, typeof(T)));
        }

        /// <summary>
        /// A list of objects, read into the given list where it is not null.
        /// </summary>
        public void ObjectArray<T>(string inKey, ref List<T> ioList, FieldOptions inOptions = FieldOptions.None) where T : ISerializedObject
        {
            List(inKey, ref ioList, (T item) => WriteObject(ref item, typeof(T)), (JToken token) => {
                T item = default(T);
                ReadObject(token, ref item);
                return item;
            });
        }

        public void ObjectMap<V>(string inKey, ref Dictionary<string, V> ioMap, FieldOptions inOptions = FieldOptions.None) where V : ISerializedObject
        {
            Map(inKey, ref ioMap, (string key) => key, (string key) => key);
        }

        public void ObjectMap<V>(string inKey, ref Dictionary<int, V> ioMap, FieldOptions inOptions = FieldOptions.None) where V : ISerializedObject
        {
            Map(inKey, ref ioMap, (int key) => key.ToString(CultureInfo.InvariantCulture), (string key) => int.Parse(key, CultureInfo.InvariantCulture));
        }

        private void List<T>(string inKey, ref List<T> ioList, Func<T, JToken> inWrite, Func<JToken, T> inRead)
        {
            JToken token;
            if (!m_Reading)
            {
                m_Current[inKey] = ioList == null ? JValue.CreateNull() : new JArray(ioList.ConvertAll(item => inWrite(item)));
            }
            else if (m_Current.TryGetValue(inKey, out token))
            {
                if (token.Type == JTokenType.Null)
                {
                    ioList = null;
                    return;
                }
                if (ioList == null)
                    ioList = new List<T>();
                ioList.Clear();
                foreach (JToken item in token)
                    ioList.Add(inRead(item));
            }
        }

        private void Map<K, V>(string inKey, ref Dictionary<K, V> ioMap, Func<K, string> inToKey, Func<string, K> inFromKey) where V : ISerializedObject
        {
            JToken token;
            if (!m_Reading)
            {
                JObject map = null;
                if (ioMap != null)
                {
                    map = new JObject();
                    foreach (KeyValuePair<K, V> pair in ioMap)
                    {
                        V value = pair.Value;
                        map[inToKey(pair.Key)] = WriteObject(ref value, typeof(V));
                    }
                }
                m_Current[inKey] = map ?? (JToken)JValue.CreateNull();
            }
            else if (m_Current.TryGetValue(inKey, out token))
            {
                if (token.Type == JTokenType.Null)
                {
                    ioMap = null;
                    return;
                }
                if (ioMap == null)
                    ioMap = new Dictionary<K, V>();
                ioMap.Clear();
                foreach (KeyValuePair<string, JToken> pair in (JObject)token)
                {
                    V value = default(V);
                    ReadObject(pair.Value, ref value);
                    ioMap[inFromKey(pair.Key)] = value;
                }
            }
        }

        private JToken WriteObject<T>(ref T ioValue, Type inDeclaredType) where T : ISerializedObject
        {
            if (ioValue == null)
                return JValue.CreateNull();

            JObject parent = m_Current;
            ushort parentVersion = m_Version;
            m_Current = new JObject();
            m_Version = (ioValue as ISerializedVersion)?.Version ?? 1;
            m_Current[k_VersionKey] = m_Version;
            if (ioValue.GetType() != inDeclaredType)
                m_Current[k_TypeKey] = ioValue.GetType().FullName;

            ioValue.Serialize(this);

            JObject result = m_Current;
            m_Current = parent;
            m_Version = parentVersion;
            return result;
        }

        private void ReadObject<T>(JToken inToken, ref T ioValue) where T : ISerializedObject
        {
            if (inToken.Type == JTokenType.Null)
            {
                ioValue = default(T);
                return;
            }

            JObject obj = (JObject)inToken;
            JToken token;
            if (ioValue == null)
                ioValue = (T)AssetReader.Create(obj.TryGetValue(k_TypeKey, out token) ? AssetReader.FindType((string)token) : typeof(T));

            JObject parent = m_Current;
            ushort parentVersion = m_Version;
            m_Current = obj;
            m_Version = obj.TryGetValue(k_VersionKey, out token) ? (ushort)token : (ushort)1;

            ioValue.Serialize(this);

            m_Current = parent;
            m_Version = parentVersion;
        }

        #endregion // Objects
    }
}
