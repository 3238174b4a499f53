/*
 * Saves a tablet's local position, rotation and floating flag through BeauData at version 2;
 * position and rotation go through the Upgrade helpers under "pos" and "rot", the flag under
 * "float".
 */
using UnityEngine;
using BeauData;

namespace Robo
{
    public class TabletData : ISerializedObject, ISerializedVersion
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public bool isFloating;

        #region ISerialized
        
        public ushort Version { get { return 2; } }

        public void Serialize(Serializer ioSerializer)
        {
            SerializedVector3.Upgrade(ioSerializer, 2, "pos", ref localPosition);
            SerializedQuaternion.Upgrade(ioSerializer, 2, "rot", ref localRotation);
            ioSerializer.Serialize("float", ref isFloating);
        }

        #endregion // ISerialized
    }
}
