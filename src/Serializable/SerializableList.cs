/*
 * List whose own items are serialized as a BeauData object array under "list".
 */
using System;
using System.Collections.Generic;
using BeauData;

namespace Serializable {
    public class SerializableList<T> : List<T>, ISerializedObject
        where T : ISerializedObject
    {
        public void Serialize(Serializer ioSerializer)
        {
            List<T> reference = this;
            ioSerializer.ObjectArray("list", ref reference);
            // If the serializer supplies a different list instead of filling this one, its items
            // are copied in so this instance holds the loaded data.
            if (!ReferenceEquals(reference, this)) {
                this.Clear();
                foreach (var item in reference)
                {
                    this.Add(item);
                }
            }
        }
    }
}
