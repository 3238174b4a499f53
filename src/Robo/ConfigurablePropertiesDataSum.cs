/*
 * Wraps either a ConfigurablePropertiesData or a ScriptHubPropertiesData behind one type, with a
 * private tag recording which kind it holds. Lookups and copies go straight to the wrapped object,
 * while cloning and serialization switch on the tag so the right concrete type is recreated. The
 * parameterless constructor sets the tag to -1, which matches neither kind: Clone then returns
 * null and Serialize moves only the tag.
 */
using System.Collections.Generic;
using BeauData;

namespace Robo
{
    public class ConfigurablePropertiesDataSum : IConfigurableData, ISerializedObject, ISerializedVersion
    {
        public AbstractConfigurablePropertiesData data;
        private PropertyConfiguration type;
        public ushort Version => 1;

        public ConfigurablePropertiesDataSum()
        {
            data = null;
            // -1 lies outside both enum values and marks an empty wrapper.
            type = (PropertyConfiguration) (-1);
        }
        
        public ConfigurablePropertiesDataSum(ScriptHubPropertiesData scriptData)
        {
            data = scriptData;
            type = PropertyConfiguration.ScriptHub;
        }

        public ConfigurablePropertiesDataSum(ConfigurablePropertiesData data)
        {
            this.data = data;
            type = PropertyConfiguration.Configurable;
        }

        private enum PropertyConfiguration
        {
            Configurable = 0,
            ScriptHub
        }

        #region IConfigurableData

        /// <summary>
        /// Null when nothing is wrapped.
        /// </summary>
        public IEnumerable<KeyValuePair<string, IProperty>> pairs => data?.pairs;

        public ConfigurablePropertiesDataSum Clone()
        {
            switch (type)
            {
                case PropertyConfiguration.Configurable:
                    return new ConfigurablePropertiesDataSum(data.Clone() as ConfigurablePropertiesData);
                case PropertyConfiguration.ScriptHub:
                    return new ConfigurablePropertiesDataSum(data.Clone() as ScriptHubPropertiesData);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Requires data to be set; with none, this and GetProperty throw NullReferenceException.
        /// </summary>
        public void CopyFrom(IConfigurableData inData)
        {
            data.CopyFrom(inData);
        }

        public IProperty GetProperty(string inKey)
        {
            return data.GetProperty(inKey);
        }

        #endregion // IConfigurableData

        #region ISerialized

        public void Serialize(Serializer ioSerializer)
        {
            // The tag goes first so that a reader knows which concrete type the "data" object has.
            ioSerializer.Enum("type", ref type);
            
            switch (type)
            {
                case PropertyConfiguration.Configurable:
                    // When reading into a wrapper whose data is missing or of the other kind, a
                    // fresh object of the tagged kind is created to receive the values.
                    var configurableData = data as ConfigurablePropertiesData;
                    if (configurableData == null)
                    {
                        configurableData = new ConfigurablePropertiesData();
                    }
                    ioSerializer.Object("data", ref configurableData);
                    data = configurableData;
                    break;
                case PropertyConfiguration.ScriptHub:
                    var scriptHubConfigurableData = data as ScriptHubPropertiesData;
                    if (scriptHubConfigurableData == null)
                    {
                        scriptHubConfigurableData = new ScriptHubPropertiesData();
                    }
                    ioSerializer.Object("data", ref scriptHubConfigurableData);
                    data = scriptHubConfigurableData;
                    break;
                default:
                    break;
            }
        }

        #endregion // ISerialized
    }
}
