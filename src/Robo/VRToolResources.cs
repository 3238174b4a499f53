/*
 * Designer-edited asset that gathers the button layout config for each VR tool and a few
 * standalone icons. Every field defaults to null, so an unassigned slot reads as null through its
 * property. menuUI exposes the field named m_FreezeUI. The player lock and transform icons have no
 * properties of their own and are reached only through GetPlayerTransformLockIcon, which maps a
 * lock mode to one of them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Robo {
    [CreateAssetMenu(menuName = "Robo/UI/VR Tool Resources", fileName = "VRToolResources")]
    public class VRToolResources : ScriptableObject {
        [Header("Tool Interfaces")]
        [SerializeField] private VRToolUIConfig m_SelectToolUI = null;
        [SerializeField] private VRToolUIConfig m_FreezeUI = null;
        [SerializeField] private VRToolUIConfig m_TransformUI = null;
        [SerializeField] private VRToolUIConfig m_PartUI = null;
        [SerializeField] private VRToolUIConfig m_JointUI = null;
        [SerializeField] private VRToolUIConfig m_PaintUI = null;
        [SerializeField] private VRToolUIConfig m_EraseToolUI = null;
        [SerializeField] private VRToolUIConfig m_CopyPasteToolUI = null;
        [SerializeField] private VRToolUIConfig m_InputFieldUI = null;
        [SerializeField] private VRToolUIConfig m_IncrementUI = null;
        [SerializeField] private VRToolUIConfig m_ScrollbarUI = null;
        [SerializeField] private VRToolUIConfig m_PlayerTransformToolUI = null;
        [SerializeField] private VRToolUIConfig m_TransmitterToolUI = null;
        [SerializeField] private VRToolUIConfig m_ShiftSelectUI = null;
        [SerializeField] private VRToolUIConfig m_IntroUI = null;
        [Header("Tool Icons")]
        [SerializeField] private VRToolIcon m_LaserIcon = null;

        [SerializeField] private VRToolIcon m_PropertiesIcon = null;
        [SerializeField] private VRToolIcon m_SummonIcon = null;

        [SerializeField] private VRToolIcon m_PlayerLockIcon = null;
        [SerializeField] private VRToolIcon m_PlayerTranslateIcon = null;
        [SerializeField] private VRToolIcon m_PlayerRotateIcon = null;
        [SerializeField] private VRToolIcon m_PlayerScaleIcon = null;

        public VRToolUIConfig selectToolUI { get { return m_SelectToolUI; } }
        public VRToolUIConfig menuUI { get { return m_FreezeUI; } }
        public VRToolUIConfig transformUI { get { return m_TransformUI; } }
        public VRToolUIConfig partUI { get { return m_PartUI; } }
        public VRToolUIConfig jointUI { get { return m_JointUI; } }
        public VRToolUIConfig paintUI { get { return m_PaintUI; } }
        public VRToolUIConfig eraseToolUI { get { return m_EraseToolUI; } }
        public VRToolUIConfig copyPasteToolUI { get { return m_CopyPasteToolUI; } }
        public VRToolUIConfig inputFieldUI { get { return m_InputFieldUI; } }
        public VRToolUIConfig incrementUI { get { return m_IncrementUI; } }
        public VRToolUIConfig scrollbarUI { get { return m_ScrollbarUI; } }
        public VRToolUIConfig playerTransformToolUI { get { return m_PlayerTransformToolUI; } }
        public VRToolUIConfig transmitterToolUI { get { return m_TransmitterToolUI; } }
        public VRToolUIConfig shiftSelectUI { get { return m_ShiftSelectUI; } }
        public VRToolUIConfig introUI { get { return m_IntroUI; } }


        public VRToolIcon laserIcon { get { return m_LaserIcon; } }
        public VRToolIcon propertiesIcon { get { return m_PropertiesIcon; } }
        public VRToolIcon summonIcon { get { return m_SummonIcon; } }

        /// <summary>
        /// Matches exact VRTransformLock values. Scale is 3, which equals Translate | Rotate, so a
        /// combined Translate and Rotate value returns the scale icon. None (0) and any unmatched
        /// value fall through to m_PlayerLockIcon.
        /// </summary>
        public VRToolIcon GetPlayerTransformLockIcon(VRTransformLock inLock) {
            switch(inLock) {
                case VRTransformLock.Translate:
                    return m_PlayerTranslateIcon;
                case VRTransformLock.Rotate:
                    return m_PlayerRotateIcon;
                case VRTransformLock.Scale:
                    return m_PlayerScaleIcon;
                default:
                    return m_PlayerLockIcon;
            }
        }
    }
}
