/*
 * Holds the signal list of a controllable object; serialization goes through a temporary
 * List<SignalData> that is copied from the ListProperty or loaded into it.
 */
using System;
using System.Collections.Generic;
using BeauData;
using BeauUtil;
using UnityEngine;

namespace Robo
{
    public class ControllableData : IControllableData, ISerializedObject, ISerializedVersion
    {
        private ListProperty<SignalData> m_Signals = new ListProperty<SignalData>();

        public ListProperty<SignalData> signals => m_Signals;

        public ushort Version => 1;

        public ControllableData()
        {
        }

        public ControllableData(ControllableData inData)
        {
            // Resolves to the instance CopyFrom below, which loads the source's signals through
            // SetRange.
            this.CopyFrom(inData);
        }

        public void Serialize(Serializer ioSerializer)
        {
            // On writing, the list is a snapshot of m_Signals; on reading it starts null and is
            // filled by ObjectArray before SetRange loads it.
            List<SignalData> signals = null;
            if (ioSerializer.IsWriting)
            {
                signals = new List<SignalData>(m_Signals);
            }

            ioSerializer.ObjectArray("signals", ref signals);
            if (ioSerializer.IsReading)
            {
                m_Signals.SetRange(signals);
            }
        }

        public void CopyFrom(IControllableData inData)
        {
            m_Signals.SetRange(inData.signals);
        }
    }
}
