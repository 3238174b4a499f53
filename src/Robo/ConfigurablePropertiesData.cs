/*
 * Stores a named set of typed properties (string, int, float, bool, Color, Range). At runtime they
 * live in a key-to-IProperty dictionary; for saving they are flattened into one list per value
 * type plus a list of keys that record each property's name, type and slot. The dictionary is
 * rebuilt from the lists after Unity deserializes the object, after a BeauData read and in the
 * copy constructor. Current property values are written back into the lists before a BeauData
 * write and before a copy. Keys must be serialized before the value lists, because the key types
 * decide which lists are present.
 */
using System;
using System.Collections.Generic;
using BeauData;
using BeauUtil;
using MinigameFramework;
using UnityEngine;

namespace Robo
{
    [Serializable]
    public class ConfigurablePropertiesData : AbstractConfigurablePropertiesData, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Locates one property in the flat storage: its name, its TypeID and its index within the
        /// list for that type.
        /// </summary>
        [Serializable]
        struct PropertyKey : ISerializedObject, ISerializedVersion
        {
            public string key;
            public TypeID type;
            public int index;

            #region ISerializedVersion

            ushort ISerializedVersion.Version => 1;

            #endregion // ISerializedVersion

            #region ISerializedObject

            void ISerializedObject.Serialize(Serializer ioSerializer)
            {
                ioSerializer.Serialize("key", ref key);
                ioSerializer.Enum("type", ref type);
                ioSerializer.Serialize("index", ref index);
            }

            #endregion // ISerializedObject
        }

        #region Property types

        /// <summary>
        /// Type of property.
        /// </summary>
        public enum TypeID : byte
        {
            /// <summary>
            /// Unknown has no value list; creating or syncing a property of this type throws.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Later members count up from 1, so Int is 2 and Range is 6.
            /// </summary>
            String = 1,
            Int,
            Float,
            Bool,
            Color,
            Range
        }

        #endregion // Property types


        /// <summary>
        /// Runtime view rebuilt from m_Keys and the value lists; it has no SerializeField and is
        /// not saved directly.
        /// </summary>
        private Dictionary<string, IProperty> m_Properties = new Dictionary<string, IProperty>();

        /// <summary>
        /// Serialization helper.
        /// </summary>
        [SerializeField] private List<PropertyKey> m_Keys = new List<PropertyKey>();

        /// <summary>
        /// Strings.
        /// </summary>
        [SerializeField] private List<string> m_Strings = new List<string>();

        /// <summary>
        /// Ints.
        /// </summary>
        [SerializeField] private List<int> m_Ints = new List<int>();

        /// <summary>
        /// Floats.
        /// </summary>
        [SerializeField] private List<float> m_Floats = new List<float>();

        /// <summary>
        /// Bools.
        /// </summary>
        [SerializeField] private List<bool> m_Bools = new List<bool>();
        
        /// <summary>
        /// Colors.
        /// </summary>
        [SerializeField] private List<Color> m_Colors = new List<Color>();

        /// <summary>
        /// Ranges.
        /// </summary>
        [SerializeField] private List<Range> m_Ranges = new List<Range>();
        
        #region IConfigurableData

        /// <summary>
        /// Exposes the live dictionary, not a copy.
        /// </summary>
        public override IEnumerable<KeyValuePair<string, IProperty>> pairs { get { return m_Properties; } }

        #endregion // IConfigurableData

        public override ushort Version => 1;

        public ConfigurablePropertiesData()
        {
        }

        /// <summary>
        /// Builds an independent copy: the lists are copied element by element and new property
        /// objects are created from them, so the two instances share no IProperty objects.
        /// </summary>
        public ConfigurablePropertiesData(ConfigurablePropertiesData inData)
        {
            // Writes the source's current property values into its lists first; without this the
            // copy would take the values from the last sync instead of the live properties.
            inData.SyncSerializationValues();
            m_Keys.AddRange(inData.m_Keys);
            m_Strings.AddRange(inData.m_Strings);
            m_Ints.AddRange(inData.m_Ints);
            m_Floats.AddRange(inData.m_Floats);
            m_Bools.AddRange(inData.m_Bools);
            m_Colors.AddRange(inData.m_Colors);
            m_Ranges.AddRange(inData.m_Ranges);
            CreatePropertiesFromSerialization();
        }

        /// <summary>
        /// Creates a copy of the data.
        /// </summary>
        public override AbstractConfigurablePropertiesData Clone()
        { 
            return new ConfigurablePropertiesData(this);
        }

        /// <summary>
        /// Yields null when the key is absent.
        /// </summary>
        public override IProperty GetProperty(string inKey)
        {
            IProperty property;
            m_Properties.TryGetValue(inKey, out property);
            return property;
        }

        /// <summary>
        /// Direct cast: a missing key yields null, but a property of a different value type throws
        /// InvalidCastException.
        /// </summary>
        public Property<T> GetProperty<T>(string inKey)
        {
            IProperty property;
            m_Properties.TryGetValue(inKey, out property);
            return (Property<T>)property;
        }

        /// <summary>
        /// Only properties that already exist here are updated; keys found only in inData are
        /// ignored, and no properties are added or removed.
        /// </summary>
        public override void CopyFrom(IConfigurableData inData)
        {
            foreach (KeyValuePair<string, IProperty> pair in m_Properties)
            {
                IProperty otherProperty = inData.GetProperty(pair.Key);
                if (otherProperty != null)
                {
                    pair.Value.CopyValue(otherProperty);
                }
            }
        }

        public override void Serialize(Serializer ioSerializer)
        {
            // Keys are handled first because SerializeArray decides from them which value lists to
            // read or write.
            ioSerializer.ObjectArray("keys", ref m_Keys);

            if (ioSerializer.IsWriting)
            {
                // Pushes live property values into the lists before they are written.
                SyncSerializationValues();
            }

            // Each list is serialized, marked Optional, only when some key has its type; ranges
            // use ObjectArray because Range is a serialized object.
            SerializeArray("strings", TypeID.String, m_Strings, ioSerializer.Array);
            SerializeArray("ints", TypeID.Int, m_Ints, ioSerializer.Array);
            SerializeArray("floats", TypeID.Float, m_Floats, ioSerializer.Array);
            SerializeArray("bools", TypeID.Bool, m_Bools, ioSerializer.Array);
            SerializeArray("colors", TypeID.Color, m_Colors, ioSerializer.Array);
            SerializeArray("ranges", TypeID.Range, m_Ranges, ioSerializer.ObjectArray);

            if (ioSerializer.IsReading)
            {
                // Reading filled the lists, so the dictionary is rebuilt to match them.
                CreatePropertiesFromSerialization();
            }
        }

        private delegate void SerializeArrayDelegate<T>(string inName, ref List<T> inObject, FieldOptions inOptions = FieldOptions.None);

        /// <summary>
        /// The delegate parameter lets one helper drive both Serializer.Array and
        /// Serializer.ObjectArray.
        /// </summary>
        private void SerializeArray<ValueT>(string inName, TypeID inType, List<ValueT> inValues, SerializeArrayDelegate<ValueT> inWriteAction)
        {
            if (HasPropertyType(inType))
            {
                inWriteAction(inName, ref inValues, FieldOptions.Optional);
            }
        }

        /// <summary>
        /// Linear scan over the keys, run once per value type on each serialize.
        /// </summary>
        private bool HasPropertyType(TypeID inType)
        {
            foreach (PropertyKey key in m_Keys)
            {
                if (key.type == inType)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unity has just filled the serialized lists, so the runtime dictionary is rebuilt from
        /// them.
        /// </summary>
        void ISerializationCallbackReceiver.OnAfterDeserialize()
        {
            CreatePropertiesFromSerialization();
        }

        void ISerializationCallbackReceiver.OnBeforeSerialize()
        {
        }

        private void CreatePropertiesFromSerialization()
        {
            // Clearing first leaves the dictionary holding exactly the names in m_Keys; each
            // rebuild creates all-new property objects.
            m_Properties.Clear();
            foreach (PropertyKey key in m_Keys)
            {
                IProperty property = CreateProperty(key);
                // A repeated name overwrites the earlier entry, and a type outside the enum stores
                // a null property.
                m_Properties[key.key] = property;
            }
        }

        private void SyncSerializationValues()
        {
            // Every key needs a dictionary entry, otherwise the lookup below throws
            // KeyNotFoundException.
            foreach (PropertyKey key in m_Keys)
            {
                SyncSerializationValue(key);
            }
        }

        private void SyncSerializationValue(PropertyKey inKey)
        {
            IProperty property = m_Properties[inKey.key];
            // Each case casts to the matching Property<T>; a property of another type gives null,
            // and the .Value access then throws.
            switch (inKey.type)
            {
                case TypeID.String:
                    SetSerializationValue(inKey, (property as Property<string>).Value);
                    break;

                case TypeID.Int:
                    SetSerializationValue(inKey, (property as Property<int>).Value);
                    break;

                case TypeID.Float:
                    SetSerializationValue(inKey, (property as Property<float>).Value);
                    break;

                case TypeID.Bool:
                    SetSerializationValue(inKey, (property as Property<bool>).Value);
                    break;

                case TypeID.Color:
                    SetSerializationValue(inKey, (property as Property<Color>).Value);
                    break;

                case TypeID.Range:
                    SetSerializationValue(inKey, (property as Property<Range>).Value);
                    break;

                case TypeID.Unknown:
                    throw new Exception("No serialization array exists for type.");

                // Types outside the enum are skipped.
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates a fresh property holding the stored value for the key's type and slot.
        /// </summary>
        private IProperty CreateProperty(PropertyKey inKey)
        {
            switch (inKey.type)
            {
                case TypeID.String:
                    return new Property<string>(GetSerializationValue<string>(inKey));

                case TypeID.Int:
                    return new Property<int>(GetSerializationValue<int>(inKey));

                case TypeID.Float:
                    return new Property<float>(GetSerializationValue<float>(inKey));

                case TypeID.Bool:
                    return new Property<bool>(GetSerializationValue<bool>(inKey));

                case TypeID.Color:
                    return new Property<Color>(GetSerializationValue<Color>(inKey));

                case TypeID.Range:
                    return new Property<Range>(GetSerializationValue<Range>(inKey));

                case TypeID.Unknown:
                    throw new Exception("No serialization array exists for type.");

                default:
                    return null;
            }
        }

        /// <summary>
        /// Example: a key ("gain", Float, 1) reads m_Floats[1]; the index must lie inside that
        /// list.
        /// </summary>
        private T GetSerializationValue<T>(PropertyKey inKey)
        {
            return GetSerializationList<T>(inKey.type)[inKey.index];
        }

        /// <summary>
        /// Writes into an existing slot only; the list is never grown, so the index must already
        /// exist.
        /// </summary>
        private void SetSerializationValue<T>(PropertyKey inKey, T inValue)
        {
            GetSerializationList<T>(inKey.type)[inKey.index] = inValue;
        }

        /// <summary>
        /// The as-cast gives null when T does not match the list's element type, and any unlisted
        /// TypeID also gives null.
        /// </summary>
        private List<T> GetSerializationList<T>(TypeID inID)
        {
            switch (inID)
            {
                case TypeID.String:
                    return m_Strings as List<T>;

                case TypeID.Int:
                    return m_Ints as List<T>;

                case TypeID.Float:
                    return m_Floats as List<T>;

                case TypeID.Bool:
                    return m_Bools as List<T>;

                case TypeID.Color:
                    return m_Colors as List<T>;

                case TypeID.Range:
                    return m_Ranges as List<T>;

                default:
                    return null;
            }
        }
    }
}
