/*
 * Extension helpers that edit an IControllableData's signal list in place. They replace the list,
 * remove entries by transmitter or by signal id, change the input code of matching entries, or
 * move all entries to one transmitter. Signal ids are the values SignalData.GetHashCode computes,
 * and each helper returns whether it changed anything.
 */
using System.Collections.Generic;
using BeauData;
using BeauUtil;
using UnityEngine;

namespace Robo
{
    public static class IControllableDataExt
    {
        public static void CopyFrom(this IControllableData inData, IControllableData inOther)
        {
            inData.signals.Clear();
            inData.signals.AddRange(inOther.signals);
        }

        public static bool RemoveSignals(this IControllableData inData, TransmitterID inID)
        {
            bool removedAnything = false;
            // Iterates backward, so RemoveAt does not shift entries that have not been checked
            // yet.
            for (int i = inData.signals.Count - 1; i >= 0; i--)
            {
                if (inData.signals[i].transmitterID == inID)
                {
                    inData.signals.RemoveAt(i);
                    removedAnything = true;
                }
            }
            return removedAnything;
        }

        public static bool RemoveSignals(this IControllableData inData, int signalID)
        {
            bool removedAnything = false;
            for (int i = inData.signals.Count - 1; i >= 0; i--)
            {
                // signalID is compared with the transmitter/input id from SignalData.GetHashCode,
                // so every entry with that id is removed.
                if (inData.signals[i].GetHashCode() == signalID)
                {
                    inData.signals.RemoveAt(i);
                    removedAnything = true;
                }
            }
            return removedAnything;
        }

        public static bool RemapSignals(this IControllableData inData, int signalID, int inInputCode)
        {
            bool remapped = false;
            for (int i = 0; i < inData.signals.Count; i++)
            {
                if (inData.signals[i].GetHashCode() == signalID)
                {
                    // SignalData is a struct, so the entry is copied, changed and written back;
                    // changing the input code also changes the entry's id.
                    SignalData data = inData.signals[i];
                    data.inputCode = inInputCode;
                    inData.signals[i] = data;
                    remapped = true;
                }
            }
            
            return remapped;
        }

        /// <summary>
        /// Points every signal at inID; returns false only when all of them already used it, which
        /// includes an empty list.
        /// </summary>
        public static bool RemapTransmitter(this IControllableData inData, TransmitterID inID)
        {
            bool remapped = false;
            for (int i = 0; i < inData.signals.Count; i++)
            {
                if (inData.signals[i].transmitterID != inID)
                {
                    SignalData data = inData.signals[i];
                    data.transmitterID = inID;
                    inData.signals[i] = data;
                    remapped = true;
                }
            }
            
            return remapped;
        }
    }
}
