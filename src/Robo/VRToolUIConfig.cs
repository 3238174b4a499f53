/*
 * Designer-edited asset that assigns a VRToolIcon to each controller input of one tool: the four
 * trackpad directions, the trackpad center, the trigger, the grip and two buttons. Properties are
 * read-only views of the fields, and unassigned slots read as null. The FormerlySerializedAs
 * attributes load data saved under older field names, for example menuIcon into m_Button1Icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Robo {
    [CreateAssetMenu(menuName = "Robo/Tool UI Data", fileName = "ToolUIData")]
    public class VRToolUIConfig : ScriptableObject {
        [SerializeField, FormerlySerializedAs("trackpadUpIcon")] private VRToolIcon m_UpIcon = null;
        [SerializeField, FormerlySerializedAs("trackpadDownIcon")] private VRToolIcon m_DownIcon = null;
        [SerializeField, FormerlySerializedAs("trackpadLeftIcon")] private VRToolIcon m_LeftIcon = null;
        [SerializeField, FormerlySerializedAs("trackpadRightIcon")] private VRToolIcon m_RightIcon = null;
        [SerializeField, FormerlySerializedAs("trackpadIcon")] private VRToolIcon m_CenterIcon = null;
        [SerializeField, FormerlySerializedAs("triggerIcon")] private VRToolIcon m_TriggerIcon = null;
        [SerializeField, FormerlySerializedAs("gripIcon")] private VRToolIcon m_GripIcon = null;
        [SerializeField, FormerlySerializedAs("menuIcon")] private VRToolIcon m_Button1Icon = null;
        /// <summary>
        /// Unlike the other slots, this field has no former name, so older data has nothing to load
        /// into it.
        /// </summary>
        [SerializeField] private VRToolIcon m_Button2Icon = null;

        public VRToolIcon upIcon { get { return m_UpIcon; } }
        public VRToolIcon downIcon { get { return m_DownIcon; } }
        public VRToolIcon leftIcon { get { return m_LeftIcon; } }
        public VRToolIcon rightIcon { get { return m_RightIcon; } }
        public VRToolIcon centerIcon { get { return m_CenterIcon; } }
        public VRToolIcon triggerIcon { get { return m_TriggerIcon; } }
        public VRToolIcon gripIcon { get { return m_GripIcon; } }
        public VRToolIcon button1Icon { get { return m_Button1Icon; } }
        public VRToolIcon button2Icon { get { return m_Button2Icon; } }
    }
}
