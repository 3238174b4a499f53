/*
 * One leaderboard entry (name, time and bit count) serialized at version 1, with time formatting
 * and a sort order.
 */
using System;
using BeauData;
using BeauUtil;
using UnityEngine;

namespace Robo {
    public struct ScoreData : ISerializedObject, ISerializedVersion, IComparable<ScoreData> {
        public ushort Version {
            get { return 1; }
        }

        public String name;
        public float time;
        public int bitCount;

        public void Serialize(Serializer ioSerializer) {
            ioSerializer.Serialize("name", ref name);
            ioSerializer.Serialize("time", ref time);
            ioSerializer.Serialize("bits", ref bitCount);
        }

        static public String FormatTime(float inTime) {
            // For 125.5 seconds, minutes is 2, seconds is 5 and centiseconds is 50, giving "02 :
            // 05 . 50". Each field is clamped, so times of 100 minutes or more show 99 minutes.
            int minutes = Mathf.FloorToInt(inTime / 60), seconds = Mathf.FloorToInt(inTime - (minutes * 60)), centiseconds = Mathf.FloorToInt((inTime - Mathf.Floor(inTime)) * 100);
            return string.Format("{0:00} : {1:00} . {2:00}", Mathf.Clamp(minutes, 0, 99), Mathf.Clamp(seconds, 0, 59), Mathf.Clamp(centiseconds, 0, 99));
        }

        public String formattedTime {
            get { return FormatTime(time); }
        }

        /// <summary>
        /// Higher bitCount sorts first. With equal bits, the shorter time sorts first.
        /// </summary>
        public int CompareTo(ScoreData b) {
            int bitDelta = b.bitCount.CompareTo(bitCount);
            if (bitDelta == 0) {
                return time.CompareTo(b.time);
            }
            return bitDelta;
        }
    }
}
