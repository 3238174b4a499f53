/*
 * Wraps a vector as three public floats that serialize as a BeauData object, with implicit
 * conversions to and from Vector3. Upgrade uses that object form only when reading data older than
 * a given object version, and otherwise, including on every write, uses the serializer's native
 * Vector3 handling.
 */
using BeauData;
using UnityEngine;

namespace Robo {
    public struct SerializedVector3 : ISerializedObject
    {
        #region Inspector

        public float x;
        public float y;
        public float z;

        #endregion // Inspector

        #region Constructors

        public SerializedVector3(float inX, float inY, float inZ) {
            x = inX;
            y = inY;
            z = inZ;
        }

        public SerializedVector3(Vector3 inV) {
            x = inV.x;
            y = inV.y;
            z = inV.z;
        }

        #endregion // Constructors

        public void Serialize(Serializer ioSerializer) {
            ioSerializer.Serialize("x", ref x);
            ioSerializer.Serialize("y", ref y);
            ioSerializer.Serialize("z", ref z);
        }

        static public implicit operator Vector3(SerializedVector3 v) {
            return new Vector3(v.x, v.y, v.z);
        }

        static public implicit operator SerializedVector3(Vector3 v) {
            return new SerializedVector3(v);
        }

        /// <summary>
        /// Example: called with inVersion 2 while reading a version 1 object, the x, y and z fields
        /// are read into s and converted back; reading a version 2 object, or writing at any
        /// version, takes the native path.
        /// </summary>
        static public void Upgrade(Serializer ioSerializer, int inVersion, string inKey, ref Vector3 ioVector)
        {
            if (ioSerializer.IsWriting || ioSerializer.ObjectVersion >= inVersion)
            {
                ioSerializer.Serialize(inKey, ref ioVector);
            }
            else
            {
                // The implicit conversion seeds s from the current vector before the object read
                // fills it.
                SerializedVector3 s = ioVector;
                ioSerializer.Object(inKey, ref s);
                ioVector = s;
            }
        }
    }
}
