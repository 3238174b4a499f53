/*
 * Serializable min/max pair of floats with value equality and a width property, used as one of the
 * typed property values.
 */
using System;
using BeauData;
using BeauUtil;
using UnityEngine;

namespace Robo
{
    [Serializable]
    public struct Range : ISerializedObject, ISerializedVersion, IEquatable<Range>
    {
        public float min;
        public float max;

        public Range(float inMin, float inMax)
        {
            min = inMin;
            max = inMax;
        }

        public ushort Version { get { return 1; } }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("min", ref min);
            ioSerializer.Serialize("max", ref max);
        }

        public bool Equals(Range obj)
        {
            // Exact float comparison of both bounds.
            if (obj.min == min && obj.max == max)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            return obj is Range && Equals((Range)obj);
        }

        /// <summary>
        /// Equal ranges give equal hashes; swapped bounds such as (1, 3) and (3, 1) also collide,
        /// because addition ignores order.
        /// </summary>
        public override int GetHashCode()
        {
            return min.GetHashCode() + max.GetHashCode();
        }

        /// <summary>
        /// Width of the span: (2, 5) gives 3, and the result is negative when min exceeds max.
        /// </summary>
        public float range => max - min;
    }
}
