/*
 * Serializable record binding a transmitter and an input code to a signal number; its hash code
 * serves as the signal's id.
 */
using System;
using BeauData;
using BeauUtil;

namespace Robo
{
    /// <summary>
    /// Represents data specific to a signal.
    /// </summary>
    public struct SignalData : ISerializedObject, ISerializedVersion
    {
        public TransmitterID transmitterID;
        public int inputCode;
        public int signal;

        public ushort Version
        {
            get { return 1; }
        }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Enum("transmitter", ref transmitterID);
            ioSerializer.Serialize("input", ref inputCode);
            ioSerializer.Serialize("signals", ref signal);
        }

        /// <summary>
        /// The hash depends only on transmitterID and inputCode, not on signal, so two entries
        /// differing only in signal share an id; IControllableDataExt matches signals by this
        /// value.
        /// </summary>
        public override int GetHashCode()
        {
            return TransmitterUtil.GetSignalID(transmitterID, inputCode);
        }
    }
}
