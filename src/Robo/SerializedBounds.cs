/*
 * Stores a bounding box as six float fields so it can go through a BeauData Serializer as an
 * object, with implicit conversions to and from UnityEngine.Bounds. Upgrade reads this six-field
 * form only for objects saved below a given version; newer data, and every write, use the
 * serializer's own Bounds handling.
 */
using UnityEngine;
using BeauData;
using System;

namespace Robo
{
    public struct SerializedBounds : ISerializedObject
    {
        #region Inspector

        private float xMin;
        private float yMin;
        private float zMin;
        private float xMax;
        private float yMax;
        private float zMax;

        #endregion // Inspector

        /// <summary>
        /// Copies the min and max corners component by component, so each component of the
        /// GridBounds min and max must convert to float.
        /// </summary>
        public SerializedBounds(GridBounds inB)
        {
            xMin = inB.min.x;
            yMin = inB.min.y;
            zMin = inB.min.z;
            xMax = inB.max.x;
            yMax = inB.max.y;
            zMax = inB.max.z;
        }

        public SerializedBounds(Bounds inB)
        {
            xMin = inB.min.x;
            yMin = inB.min.y;
            zMin = inB.min.z;
            xMax = inB.max.x;
            yMax = inB.max.y;
            zMax = inB.max.z;
        }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("xMin", ref xMin);
            ioSerializer.Serialize("yMin", ref yMin);
            ioSerializer.Serialize("zMin", ref zMin);
            ioSerializer.Serialize("xMax", ref xMax);
            ioSerializer.Serialize("yMax", ref yMax);
            ioSerializer.Serialize("zMax", ref zMax);
        }

        /// <summary>
        /// SetMinMax rebuilds center and extents from the stored corners; for example, min (0,0,0)
        /// and max (2,4,6) give center (1,2,3) and extents (1,2,3).
        /// </summary>
        public static implicit operator Bounds(SerializedBounds inB)
        {
            Bounds b = new Bounds();
            b.SetMinMax(new Vector3(inB.xMin, inB.yMin, inB.zMin), new Vector3(inB.xMax, inB.yMax, inB.zMax));
            return b;
        }

        public static implicit operator SerializedBounds(Bounds inB)
        {
            return new SerializedBounds(inB);
        }

        /// <summary>
        /// inVersion is the object version from which the field uses the serializer's native Bounds
        /// form. Example: with inVersion 3, an object read at version 2 goes through the six-field
        /// form and is converted, while version 3 or later, and any write, take the native path.
        /// </summary>
        static public void Upgrade(Serializer ioSerializer, int inVersion, string inKey, ref Bounds ioBounds)
        {
            if (ioSerializer.IsWriting || ioSerializer.ObjectVersion >= inVersion)
            {
                ioSerializer.Serialize(inKey, ref ioBounds);
            }
            else
            {
                // Seeding from the current ioBounds gives the object read its starting corners.
                SerializedBounds b = new SerializedBounds(ioBounds);
                ioSerializer.Object(inKey, ref b);
                ioBounds = b;
            }
        }
    }
}
