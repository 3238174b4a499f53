/*
 * Holds exactly two fixed properties, a name string under "name" and the hub's ScriptHubData under
 * "data", behind the same key-based interface as the general property set. Lookups, copying and
 * cloning all go through those two keys. Serialization moves values through locals, so the
 * property objects themselves are never replaced.
 */
using System;
using System.Collections.Generic;
using BeauData;
using BeauUtil;

namespace Robo
{
    public class ScriptHubPropertiesData : AbstractConfigurablePropertiesData
    {
        private Property<ScriptHubData> m_DataProperty = new Property<ScriptHubData>(ScriptHubData.Create());
        public static readonly string scriptHubDataKey = "data";
        
        private const string nameKey = "name";
        private Property<string> m_NameProperty = new Property<string>("");
        
        public override ushort Version => 2;
        /// <summary>
        /// A new two-element array is built on each access, with the name first.
        /// </summary>
        public override IEnumerable<KeyValuePair<string, IProperty>> pairs => new[]
        {
            new KeyValuePair<string, IProperty>(nameKey, m_NameProperty),
            new KeyValuePair<string, IProperty>(scriptHubDataKey, m_DataProperty),
        };

        public ScriptHubPropertiesData()
        {
        } 

        /// <summary>
        /// The clone gets its own property objects, with the hub data passed through
        /// ScriptHubData.Clone.
        /// </summary>
        public override AbstractConfigurablePropertiesData Clone()
        {
            return new ScriptHubPropertiesData()
            {
                m_DataProperty = new Property<ScriptHubData>(m_DataProperty.Value.Clone()),
                m_NameProperty = new Property<string>(m_NameProperty.Value)
            };
        }

        /// <summary>
        /// Each key is copied only if the source has it; a source lacking both leaves this object
        /// unchanged.
        /// </summary>
        public override void CopyFrom(IConfigurableData inData)
        {
            IProperty data = inData.GetProperty(scriptHubDataKey);
            IProperty name = inData.GetProperty(nameKey);
            if (data != null)
            {
                m_DataProperty.CopyValue(data);
            }
            if (name != null)
            {
                m_NameProperty.CopyValue(name);
            }
        }

        /// <summary>
        /// Any other key yields null; the key must be non-null because Equals is called on it.
        /// </summary>
        public override IProperty GetProperty(string inKey)
        {
            if (inKey.Equals(scriptHubDataKey))
                return m_DataProperty;
            else if (inKey.Equals(nameKey))
                return m_NameProperty;
            return null;
        }

        /// <summary>
        /// Yields null for an unknown key, or when T does not match the property's type.
        /// </summary>
        public Property<T> Get<T>(string inKey)
        {
            return GetProperty(inKey) as Property<T>;
        }

        public override void Serialize(Serializer ioSerializer)
        {
            // Locals start at defaults; on writing they take the current values, and on reading
            // they receive the stored ones, which are then assigned into the existing properties.
            ScriptHubData scriptData = new ScriptHubData();
            string name = "";
            if (ioSerializer.IsWriting)
            {
                scriptData = m_DataProperty.Value;
                name = m_NameProperty.Value;
            }
            ioSerializer.Object(scriptHubDataKey, ref scriptData);
            ioSerializer.Serialize(nameKey, ref name);
            if (ioSerializer.IsReading)
            {
                m_DataProperty.Value = scriptData;
                m_NameProperty.Value = name;
            }
        }
    }
}
