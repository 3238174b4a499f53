/*
 * Holds an asset of default setting values, plus a serializable record of per-property overrides.
 * DefaultSettings copies its stored GameSettingsProperties onto a caller's instance, either all at
 * once or one category at a time, through that type's Copy methods. GameSettingsOverrideData uses
 * reflection to capture every property marked with GameSettingsOverrideAttribute whose IProperty
 * value has isRead false. It keeps those entries as a list of name and type keys beside a parallel
 * list of values. Both lists go through a BeauData Serializer, keys first so values can be read
 * back by type, and Apply later assigns the values back by property name.
 */
using UnityEngine.Serialization;
using UnityEngine;
using System;
using BeauData;
using System.Reflection;
using System.Collections.Generic;

namespace Robo
{
    /// <summary>
    /// Stores defaults
    /// </summary>
    [CreateAssetMenu(menuName = "Robo/Default Settings", fileName = "DefaultSettings")]
    public sealed class DefaultSettings : ScriptableObject {
        #region Inspector

        /// <summary>
        /// Source values for every reset method below; FormerlySerializedAs lets assets saved under
        /// the field name m_Settings still load into this field.
        /// </summary>
        [SerializeField, FormerlySerializedAs("m_Settings")] private GameSettingsProperties m_Properties = default;
        
        #endregion // Inspector

        /// <summary>
        /// Resets settings to default.
        /// </summary>
        public void Reset(GameSettingsProperties inProperties) {
            // The caller's instance is the receiver and the stored asset values are the argument;
            // each category method below has the same shape with a narrower Copy call.
            inProperties.Copy(m_Properties);
        }

        /// <summary>
        /// Resets audio settings to default.
        /// </summary>
        public void ResetAudio(GameSettingsProperties inProperties) {
            inProperties.CopyAudio(m_Properties);
        }

        /// <summary>
        /// Resets video settings to default.
        /// </summary>
        public void ResetVideo(GameSettingsProperties inProperties) {
            inProperties.CopyVideo(m_Properties);
        }

        /// <summary>
        /// Resets gameplay settings to default.
        /// </summary>
        public void ResetGameplay(GameSettingsProperties inProperties) {
            inProperties.CopyGameplay(m_Properties);
        }

        /// <summary>
        /// Resets VR Camera Step settings to default.
        /// </summary>
        public void ResetVRCameraStep(GameSettingsProperties inProperties) {
            inProperties.CopyVRCameraStep(m_Properties);
        }

        /// <summary>
        /// Resets VR Camera Smooth settings to default.
        /// </summary>
        public void ResetVRCameraSmooth(GameSettingsProperties inProperties) {
            inProperties.CopyVRCameraSmooth(m_Properties);
        }

        /// <summary>
        /// Resets HUD settings to default.
        /// </summary>
        public void ResetHUD(GameSettingsProperties inProperties) {
            inProperties.CopyHUD(m_Properties);
        }
    }

    /// <summary>
    /// Flags a setting to override.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class GameSettingsOverrideAttribute : Attribute { }

    /// <summary>
    /// Serialized list of overrides.
    /// </summary>
    public sealed class GameSettingsOverrideData : ISerializedObject, ISerializedVersion
    {
        #region Types

        /// <summary>
        /// Saved beside each key because the value entries carry no type of their own;
        /// DeserializeValue switches on this to decide which primitive to read.
        /// </summary>
        private enum TypeID : byte
        {
            Object = 0x0,

            Bool = 0x1,
            Int = 0x2,
            Enum = 0x3,
            Float = 0x4,
            String = 0x5
        }

        /// <summary>
        /// Name and type of one captured property; its index in m_Keys matches the index of its
        /// value in m_Values.
        /// </summary>
        private struct PropertyKey : ISerializedObject, ISerializedVersion
        {
            public string fieldName;
            public TypeID typeID;

            ushort ISerializedVersion.Version { get { return 1; } }

            public PropertyKey(string inFieldName, TypeID inID)
            {
                fieldName = inFieldName;
                typeID = inID;
            }

            /// <summary>
            /// The same call writes or reads both fields, depending on the serializer's direction.
            /// </summary>
            void ISerializedObject.Serialize(Serializer ioSerializer)
            {
                ioSerializer.Serialize("name", ref fieldName);
                ioSerializer.Enum("type", ref typeID);
            }
        }

        #endregion // Types

        /// <summary>
        /// m_Keys and m_Values are parallel: entry i of one describes entry i of the other, and
        /// every method here adds to or rebuilds both together so their counts stay equal.
        /// </summary>
        private List<PropertyKey> m_Keys = new List<PropertyKey>();
        private List<object> m_Values = new List<object>();

        public GameSettingsOverrideData() { }

        /// <summary>
        /// GetProperties includes non-public instance properties, so private marked properties are
        /// captured as well. GetTypeID throws for any value outside the TypeID set, including null,
        /// since every type test fails on null; one such property makes the whole constructor
        /// throw.
        /// </summary>
        public GameSettingsOverrideData(GameSettingsProperties inProperties)
        {
            foreach(var prop in typeof(GameSettingsProperties).GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty))
            {
                if (!IsOverrideProperty(prop))
                    continue;

                IProperty propVal = (IProperty) prop.GetValue(inProperties);
                // Properties skipped here never enter the lists, so a later Apply leaves them
                // untouched.
                if (propVal.isRead)
                    continue;
                
                object value = propVal.ObjectValue;
                m_Keys.Add(new PropertyKey(prop.Name, GetTypeID(value)));
                m_Values.Add(value);
            }
        }

        /// <summary>
        /// Each saved name is looked up again by reflection and its value assigned through
        /// IProperty.ObjectValue. Names that no longer match a property, properties no longer
        /// marked, and any exception on assignment each produce a log line, and the loop goes on
        /// with the next key. After deserialization an enum value is a boxed int, so assigning it
        /// relies on the property accepting that int.
        /// </summary>
        public void Apply(GameSettingsProperties inProperties)
        {
            for(int i = 0, len = m_Keys.Count; i < len; i++)
            {
                bool bWarn = false;

                PropertyInfo prop = typeof(GameSettingsProperties).GetProperty(m_Keys[i].fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty);
                // Rechecking the attribute keeps saved data from writing into properties that are
                // not marked for overriding.
                if (prop != null && IsOverrideProperty(prop))
                {
                    // Any exception from the getter, the IProperty cast or the ObjectValue setter
                    // is swallowed and turned into the log line below.
                    try
                    {
                        ((IProperty)prop.GetValue(inProperties)).ObjectValue = m_Values[i];
                    }
                    catch
                    {
                        bWarn = true;
                    }
                }
                else
                {
                    bWarn = true;
                }

                if (bWarn) {
                    // Goes through Debug.Log rather than a warning or error, and does not stop the
                    // loop.
                    Debug.Log("[GameSettingsOverrideData] Unable to apply field " + m_Keys[i].fieldName);
                }
            }
        }

        #region Internal

        /// <summary>
        /// A property qualifies only when it carries the attribute directly (inherit is false) and
        /// its declared type implements IProperty, which is what makes the IProperty casts in the
        /// constructor and Apply valid.
        /// </summary>
        static private bool IsOverrideProperty(PropertyInfo inInfo)
        {
            return inInfo.IsDefined(typeof(GameSettingsOverrideAttribute), false) && typeof(IProperty).IsAssignableFrom(inInfo.PropertyType);
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins. Example: a boxed 0.5f fails the
        /// bool, int and Enum tests and returns Float; a boxed int is not an Enum, so ints and
        /// enums do not overlap.
        /// </summary>
        static private TypeID GetTypeID(object inValue)
        {
            if (inValue is bool)
                return TypeID.Bool;
            if (inValue is int)
                return TypeID.Int;
            if (inValue is Enum)
                return TypeID.Enum;
            if (inValue is float)
                return TypeID.Float;
            if (inValue is string)
                return TypeID.String;
            if (inValue is ISerializedObject)
                return TypeID.Object;
            
            throw new Exception("[GameSettingsOverrideData] Unsupported property value type.");
        }

        /// <summary>
        /// Each value is written under its property's own name, next to the keys array in the same
        /// object.
        /// </summary>
        static private void SerializeValue(Serializer inSerializer, string inFieldName, object inValue)
        {
            if (inValue is bool)
            {
                bool boolValue = (bool) inValue;
                inSerializer.Serialize(inFieldName, ref boolValue);
            }
            else if (inValue is int)
            {
                int intValue = (int) inValue;
                inSerializer.Serialize(inFieldName, ref intValue);
            }
            else if (inValue is Enum)
            {
                // Enums are stored as their Int32 value, so the enum type itself is not saved;
                // Convert.ToInt32 throws for a member whose value does not fit in an int.
                int enumValue = Convert.ToInt32((Enum) inValue);
                inSerializer.Serialize(inFieldName, ref enumValue);
            }
            else if (inValue is float)
            {
                float floatValue = (float) inValue;
                inSerializer.Serialize(inFieldName, ref floatValue);
            }
            else if (inValue is string)
            {
                string stringValue = (string) inValue;
                inSerializer.Serialize(inFieldName, ref stringValue);
            }
            else if (inValue is ISerializedObject)
            {
                ISerializedObject objectValue = (ISerializedObject) inValue;
                inSerializer.Object<ISerializedObject>(inFieldName, ref objectValue);
            }
            else
                throw new Exception("[GameSettingsOverrideData] Unsupported property value type.");
        }

        /// <summary>
        /// Reads one value using the type recorded in its key. Enum entries come back as a boxed
        /// int, not as an enum. An unrecognized typeID throws, which aborts the whole read.
        /// </summary>
        static private object DeserializeValue(Serializer inSerializer, PropertyKey inKey)
        {
            switch(inKey.typeID)
            {
                case TypeID.Bool:
                    {
                        bool value = false;
                        inSerializer.Serialize(inKey.fieldName, ref value);
                        return value;
                    }

                case TypeID.Int:
                    {
                        int value = 0;
                        inSerializer.Serialize(inKey.fieldName, ref value);
                        return value;
                    }

                case TypeID.Enum:
                    {
                        int value = 0;
                        inSerializer.Serialize(inKey.fieldName, ref value);
                        return value;
                    }

                case TypeID.Float:
                    {
                        float value = 0;
                        inSerializer.Serialize(inKey.fieldName, ref value);
                        return value;
                    }

                case TypeID.String:
                    {
                        string value = null;
                        inSerializer.Serialize(inKey.fieldName, ref value);
                        return value;
                    }

                case TypeID.Object:
                    {
                        ISerializedObject value = null;
                        inSerializer.Object(inKey.fieldName, ref value);
                        return value;
                    }

                default:
                    throw new Exception("[GameSettingsOverrideData] Unsupported property value type.");
            }
        }

        ushort ISerializedVersion.Version { get { return 1; } }

        /// <summary>
        /// The keys must be handled first: when reading, the loaded m_Keys supplies both the name
        /// and the type needed to read each value, so values are written in key order and read back
        /// in that same order.
        /// </summary>
        void ISerializedObject.Serialize(Serializer ioSerializer)
        {
            ioSerializer.ObjectArray("keys", ref m_Keys);
            if (ioSerializer.IsWriting)
            {
                for(int i = 0, len = m_Keys.Count; i < len; i++)
                {
                    SerializeValue(ioSerializer, m_Keys[i].fieldName, m_Values[i]);
                }
            }
            else
            {
                // Clearing first keeps values left from earlier contents from misaligning with the
                // freshly read keys.
                m_Values.Clear();
                for(int i = 0, len = m_Keys.Count; i < len; i++)
                {
                    object value = DeserializeValue(ioSerializer, m_Keys[i]);
                    m_Values.Add(value);
                }
            }
        }

        #endregion // Internal
    }
}
