/*
 * Base for property sets that can be looked up by key, copied, cloned and serialized; every member
 * is abstract, so each subclass chooses its own storage.
 */
using System.Collections.Generic;
using BeauData;

namespace Robo
{
    public abstract class AbstractConfigurablePropertiesData : IConfigurableData, ISerializedObject, ISerializedVersion
    {
        public abstract ushort Version { get; }

        #region IConfigurableData

        public abstract IEnumerable<KeyValuePair<string, IProperty>> pairs { get; }

        /// <summary>
        /// Returns the base type, so callers that need the concrete class cast the result, as
        /// ConfigurablePropertiesDataSum does.
        /// </summary>
        public abstract AbstractConfigurablePropertiesData Clone();

        public abstract void CopyFrom(IConfigurableData inData);

        public abstract IProperty GetProperty(string inKey);

        #endregion // IConfigurableData

        #region ISerialized

        public abstract void Serialize(Serializer ioSerializer);

        #endregion // ISerialized
    }
}
