/*
 * Serializable record naming a transmitter action and its input code, with a flag for player
 * modification.
 */
using System;
using BeauData;
using BeauUtil;
using MinigameFramework;

namespace Robo
{
    public struct TransmitterActionData : ISerializedObject, ISerializedVersion
    {
        public int inputCode;
        public string name;
        public bool playerModified;

        public ushort Version
        {
            get { return 2; }
        }
        
        public TransmitterActionData(int inInputCode, string inName, bool inPlayerModified)
        {
            inputCode = inInputCode;
            name = inName;
            playerModified = inPlayerModified;
        }
        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("name", ref name);
            ioSerializer.Serialize("inputCode", ref inputCode);
            // playerModified exists from version 2; when reading older data it is not touched and
            // keeps the value the struct already held, which is false for a new instance.
            if (ioSerializer.ObjectVersion >= 2) {
                ioSerializer.Serialize("playerModified", ref playerModified);
            }
        }
    }
}
