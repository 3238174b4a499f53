/*
 * Carries a quaternion as four plain floats so it can be read and written through a BeauData
 * Serializer as an object, converting implicitly to and from UnityEngine.Quaternion. Upgrade
 * chooses between that object form and the serializer's native Quaternion handling by the object
 * version being read.
 */
using UnityEngine;
using BeauData;

namespace Robo
{
    public struct SerializedQuaternion : ISerializedObject
    {
        #region Inspector

        private float x;
        private float y;
        private float z;
        private float w;

        #endregion // Inspector

        public SerializedQuaternion(float inX, float inY, float inZ, float inW) {
            x = inX;
            y = inY;
            z = inZ;
            w = inW;
        }

        public SerializedQuaternion(Quaternion inQ) {
            x = inQ.x;
            y = inQ.y;
            z = inQ.z;
            w = inQ.w;
        }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("x", ref x);
            ioSerializer.Serialize("y", ref y);
            ioSerializer.Serialize("z", ref z);
            ioSerializer.Serialize("w", ref w);
        }

        public static implicit operator Quaternion(SerializedQuaternion inQ) {
            // Components pass through unchanged, with no normalization, so a stored (0,0,0,0)
            // comes back as a zero quaternion.
            return new Quaternion(inQ.x, inQ.y, inQ.z, inQ.w);
        }

        public static implicit operator SerializedQuaternion(Quaternion inQ) {
            return new SerializedQuaternion(inQ);
        }

        /// <summary>
        /// The four-field object is used only when reading an object whose version is below
        /// inVersion; writes always use the native form, so after a save the field is stored in
        /// that native form.
        /// </summary>
        static public void Upgrade(Serializer ioSerializer, int inVersion, string inKey, ref Quaternion ioQuaternion)
        {
            if (ioSerializer.IsWriting || ioSerializer.ObjectVersion >= inVersion)
            {
                ioSerializer.Serialize(inKey, ref ioQuaternion);
            }
            else
            {
                SerializedQuaternion b = ioQuaternion;
                ioSerializer.Object(inKey, ref b);
                ioQuaternion = b;
            }
        }
    }
}
