/*
 * Unity asset that holds the context hotkey menu entries and the localized labels for joint types,
 * created from the asset menu and edited in the inspector. Callers enumerate the entries and ask
 * for the label that matches a JointType.
 */
using I2.Loc;
using UnityEngine;

namespace Robo
{
    [CreateAssetMenu(menuName = "Robo/Contextual/Context Menu Config", fileName = "ContextMenuConfig")]
    public class ContextHotKeyMenuConfig: ScriptableObject
    {
        [SerializeField] private ContextHotKeyMenuData[] m_ContextMenuData = null;

        /// <summary>
        /// Returns the serialized array itself as a read-only sequence, so it yields null until the
        /// array is assigned.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ContextHotKeyMenuData> ContextMenuData => m_ContextMenuData;
        
        [Header("Dynamic Sub Menu Options")]
        [SerializeField]
        private LocalizedString m_FixedJointLoc = "joint/fixed";
        [SerializeField]
        private LocalizedString m_RotateJointLoc = "joint/rotate";
        [SerializeField]
        private LocalizedString m_SlideJointLoc = "joint/slide";
        [SerializeField]
        private LocalizedString m_SlideAndRotateJointLoc = "joint/slide_and_rotate";
        [SerializeField]
        private LocalizedString m_DisconnectedJointLoc = "joint/disconnected";

        public LocalizedString GetJointTypeLocalizationOption(JointType inJointType)
        {
            switch (inJointType)
            {
                case JointType.None: return m_DisconnectedJointLoc;
                case JointType.Fixed: return m_FixedJointLoc;
                case JointType.Rotate: return m_RotateJointLoc;
                case JointType.Slide: return m_SlideJointLoc;
                case JointType.RotateSlide: return m_SlideAndRotateJointLoc;
                // Any JointType without its own case gets the same disconnected label as None.
                default: return m_DisconnectedJointLoc;
            }
        }
    }
}
