/*
 * Stores a screen resolution as plain width, height and refresh rate fields so it can be saved
 * through the BeauData serializer and converted implicitly to and from Unity's Resolution.
 * Equality against either type compares all three fields.
 */
using System;
using BeauData;
using UnityEngine;

namespace Robo
{
    /// <summary>
    /// Serializable resolution.
    /// </summary>
    [Serializable]
    public struct SerializedResolution : ISerializedObject, ISerializedVersion, IEquatable<Resolution>, IEquatable<SerializedResolution>
    {
        public int width;
        public int height;
        public int refreshRate;

        /// <summary>
        /// Version 1; Serialize writes the fields under the keys "width", "height" and "rate".
        /// </summary>
        ushort ISerializedVersion.Version
        {
            get { return 1; }
        }

        void ISerializedObject.Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("width", ref width);
            ioSerializer.Serialize("height", ref height);
            ioSerializer.Serialize("rate", ref refreshRate);
        }

        /// <summary>
        /// Compares field by field through Equals(Resolution); the operators declared here take a
        /// SerializedResolution on the left and a Resolution on the right.
        /// </summary>
        static public bool operator ==(SerializedResolution a, Resolution b)
        {
            return a.Equals(b);
        }

        static public bool operator !=(SerializedResolution a, Resolution b)
        {
            return !a.Equals(b);
        }

        #region IEquatable

        /// <summary>
        /// Accepts a boxed value of either type, so a SerializedResolution and a Resolution with
        /// equal fields count as equal; anything else, including null, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SerializedResolution)
                return Equals((SerializedResolution) obj);
            if (obj is Resolution)
                return Equals((Resolution) obj);
            return false;
        }

        public bool Equals(Resolution other)
        {
            return other.width == width
                && other.height == height
                && other.refreshRate == refreshRate;
        }

        public bool Equals(SerializedResolution other)
        {
            return other.width == width
                && other.height == height
                && other.refreshRate == refreshRate;
        }

        static public implicit operator Resolution(SerializedResolution inOther)
        {
            return new Resolution()
            {
                width = inOther.width,
                height = inOther.height, 
                refreshRate = inOther.refreshRate
            };
        }

        static public implicit operator SerializedResolution(Resolution inOther)
        {
            return new SerializedResolution()
            {
                width = inOther.width,
                height = inOther.height, 
                refreshRate = inOther.refreshRate
            };
        }

        public override string ToString()
        {
            return string.Format("{0}x{1} @{2}", width, height, refreshRate);
        }

        public override int GetHashCode()
        {
            // Folds the fields in with multiplier 29 from a seed of 17 times 29; an int's hash
            // code is its own value, so 1920, 1080, 60 give ((493 + 1920) * 29 + 1080) * 29 + 60 =
            // 2060713.
            return ((unchecked(17 * 29) + width.GetHashCode()) * 29 + height.GetHashCode()) * 29 + refreshRate.GetHashCode();
        }

        #endregion // IEquatable
    }
}
