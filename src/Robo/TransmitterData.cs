/*
 * A serializable record of one transmitter (its id, name, player-modified flag and list of
 * actions), plus static helpers that map transmitter ids to categories and colors and build signal
 * ids. Serialize is versioned, so older saved data without the modified flag still loads. The two
 * color helpers are inverses of each other for the eight hand ids.
 */
using System;
using System.Collections.Generic;
using BeauData;
using BeauUtil;

namespace Robo {
    public struct TransmitterData : ISerializedObject, ISerializedVersion {
        public TransmitterID id;
        public string name;
        public bool playerModified;

        /// <summary>
        /// Only the constructor and Serialize create this list. A default-constructed struct has
        /// null actions until Serialize runs.
        /// </summary>
        private List<TransmitterActionData> m_Actions;

        public List<TransmitterActionData> actions {
            get { return m_Actions; }
        }

        public TransmitterData(TransmitterID inID, string inName, bool inPlayerModified) {
            id = inID;
            name = inName;
            playerModified = inPlayerModified;
            m_Actions = new List<TransmitterActionData>();
        }

        #region ISerializedVersion / ISerializedObject

        /// <summary>
        /// Serialize reads playerModified only from data at version 2 or higher.
        /// </summary>
        public ushort Version { get { return 2; } } // version 2 - Added 'Modified' State for Rent'R'Robos

        public void Serialize(Serializer ioSerializer) {
            ioSerializer.Enum<TransmitterID>("id", ref id);
            ioSerializer.ObjectArray("actions", ref m_Actions);

            ioSerializer.Serialize("name", ref name);

            // For data saved at version 1 this field is not read, so playerModified keeps whatever
            // value the struct held before deserializing.
            if (ioSerializer.ObjectVersion >= 2) {
                ioSerializer.Serialize("playerModified", ref playerModified);
            }

            // Ensures a usable list after reading, even when the saved data had no actions.
            if (m_Actions == null) {
                m_Actions = new List<TransmitterActionData>();
            }
        }
        
        #endregion // ISerializedVersion / ISerializedObject
    }

    static public class TransmitterUtil {
        static public TransmitterCategory GetCategoryForID(TransmitterID inID) {
            // Each group of four numbered ids maps to one category. Keyboard and Mouse have their
            // own categories, and any other id is Unknown.
            switch(inID) {
                case TransmitterID.Left1:
                case TransmitterID.Left2:
                case TransmitterID.Left3:
                case TransmitterID.Left4:
                    return TransmitterCategory.LeftHand;

                case TransmitterID.Right1:
                case TransmitterID.Right2:
                case TransmitterID.Right3:
                case TransmitterID.Right4:
                    return TransmitterCategory.RightHand;

                case TransmitterID.IK1:
                case TransmitterID.IK2:
                case TransmitterID.IK3:
                case TransmitterID.IK4:
                    return TransmitterCategory.IK;

                case TransmitterID.Gamepad1:
                case TransmitterID.Gamepad2:
                case TransmitterID.Gamepad3:
                case TransmitterID.Gamepad4:
                    return TransmitterCategory.Gamepad;

                case TransmitterID.Keyboard:
                    return TransmitterCategory.Keyboard;

                case TransmitterID.Mouse:
                    return TransmitterCategory.Mouse;

                default:
                    return TransmitterCategory.Unknown;
            }
        }

        static public TransmitterColor GetColorForID(TransmitterID inID) {
             // Only the eight left and right ids have colors. IK, gamepad, keyboard, mouse and any
             // other id return None.
             switch(inID) {
                case TransmitterID.Left1:
                    return TransmitterColor.Purple;

                case TransmitterID.Left2:
                    return TransmitterColor.Blue;

                case TransmitterID.Left3:
                    return TransmitterColor.Green;

                case TransmitterID.Left4:
                    return TransmitterColor.Teal;

                case TransmitterID.Right1:
                    return TransmitterColor.Orange;

                case TransmitterID.Right2:
                    return TransmitterColor.Red;

                case TransmitterID.Right3:
                    return TransmitterColor.Brown;

                case TransmitterID.Right4:
                    return TransmitterColor.Yellow;

                default:
                    return TransmitterColor.None;
            }
        }

        static public TransmitterID GetIDForColor(TransmitterColor inID) {
             // Reverses GetColorForID, so GetIDForColor(GetColorForID(Left3)) is Left3. None or
             // any other color gives Unknown.
             switch(inID) {
                case TransmitterColor.Purple:
                    return TransmitterID.Left1;

                case TransmitterColor.Blue:
                    return TransmitterID.Left2;

                case TransmitterColor.Green:
                    return TransmitterID.Left3;

                case TransmitterColor.Teal:
                    return TransmitterID.Left4;

                case TransmitterColor.Orange:
                    return TransmitterID.Right1;

                case TransmitterColor.Red:
                    return TransmitterID.Right2;

                case TransmitterColor.Brown:
                    return TransmitterID.Right3;

                case TransmitterColor.Yellow:
                    return TransmitterID.Right4;

                default:
                    return TransmitterID.Unknown;
            }
        }

        static public bool IsHandCategory(TransmitterCategory inCategory) {
            return inCategory == TransmitterCategory.LeftHand || inCategory == TransmitterCategory.RightHand;
        }

        static public bool IsHandID(TransmitterID inID) {
            // Relies on enum order: any id whose value is at or below Right4 counts, so the result
            // depends on where ids sit in the TransmitterID declaration.
            return inID <= TransmitterID.Right4;
        }

        static public int GetSignalID(TransmitterID inID, int inInputCode) {
            // Uses the same 17/29 scheme as InventoryItemHashID, with the id and input code hashes
            // as the parts. An int hashes to itself, so for an id hashing to 3 and input code 7:
            // (493+3)*29+7 = 14391.
            return ((17 * 29) + inID.GetHashCode()) * 29 + inInputCode.GetHashCode();
        }
    }
}
