/*
 * Base class for BeauData serialization of a type that cannot serialize itself. A subclass
 * converts Tdata to and from a serializable TserializedData, and Serialize stores that form under
 * the key "data".
 */
using System;
using BeauData;
using UnityEngine;

namespace Serializable
{
    public abstract class AbstractCustomSerializableObject<Tdata, TserializedData> : ISerializedObject where TserializedData: ISerializedObject
    {
        protected Tdata m_Data;
        protected abstract TserializedData SerializeData(Tdata inData);
        protected abstract Tdata DeSerializeData(TserializedData inData);

        public Tdata data => this.m_Data;

        protected AbstractCustomSerializableObject(Tdata inData)
        {
            this.m_Data = inData;
        }
        
        public void Serialize (Serializer ioSerializer)
        {
            if (ioSerializer.IsWriting){
                var d = SerializeData(m_Data);
                ioSerializer.Object<TserializedData>("data", ref d);
            } else if (ioSerializer.IsReading){
                TserializedData d = default(TserializedData);
                ioSerializer.Object<TserializedData>("data", ref d);
                m_Data = DeSerializeData(d);
            }
        }
    }
}
