/*
 * Pair of two serializable values whose field names in text formats are configurable;
 * SerializableDictionary uses one per entry.
 */
using System;
using BeauData;

namespace Serializable
{
    public class SerializableProduct<TL,TR> : ISerializedObject where TL : ISerializedObject where TR : ISerializedObject
    {
        private TL leftProjection;
        private TR rightProjection;

        private string m_leftTag;
        private string m_rightTag;

        public TL outLeft => leftProjection;
        public TR outRight => rightProjection;

        /// <summary>
        /// Default tags; in text formats a read overwrites them with the stored names.
        /// </summary>
        public SerializableProduct() {
            m_leftTag = "left";
            m_rightTag = "right";
        }

        public SerializableProduct(TL left, TR right)
        {
            leftProjection = left;
            rightProjection = right;
            m_leftTag = "left";
            m_rightTag = "right";
        }

        public SerializableProduct(TL left, TR right, string inLeftTag, string inRightTag)
        {
            leftProjection = left;
            rightProjection = right;
            m_leftTag = inLeftTag;
            m_rightTag = inRightTag;
        }
        
        public void Serialize(Serializer ioSerializer)
        {
            // Binary output writes only the two values, under fixed keys. Text output writes the
            // tag names first and then uses them as keys, so a reader learns the names before it
            // needs them. With tags "key" and "value", an entry stores leftag "key", rightag
            // "value", then key and value.
            if (ioSerializer.IsBinary()){
                ioSerializer.Object("left", ref leftProjection);
                ioSerializer.Object("right",ref rightProjection);
            } else {
                ioSerializer.Serialize("leftag", ref m_leftTag);
                ioSerializer.Serialize("rightag", ref m_rightTag);
                ioSerializer.Object(m_leftTag,ref leftProjection);
                ioSerializer.Object(m_rightTag, ref rightProjection);
            }
        }        
    }
}
