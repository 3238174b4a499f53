/*
 * Designer-edited asset for one tool icon: a label, sprite, color and highlight color, plus a
 * second set for the toggled state of a toggleable icon. Properties are read-only views of the
 * serialized fields. The two label properties return the stored LocalizedString through its
 * implicit string conversion. Colors default to Color.clear, which is fully transparent, so an
 * unset color draws nothing.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Robo {
    [CreateAssetMenu(menuName = "Robo/VR Tool Icon", fileName = "VRToolIcon")]
    public class VRToolIcon : ScriptableObject {
        [SerializeField, FormerlySerializedAs("m_LocLabel")] private I2.Loc.LocalizedString m_Label;
        [SerializeField, FormerlySerializedAs("sprite")] private Sprite m_Sprite;
        [SerializeField, FormerlySerializedAs("color")] private Color m_Color = Color.clear;
        [SerializeField, FormerlySerializedAs("highlightColor")] private Color m_HighlightColor = Color.clear;

        // toggleable icons below
        [Space, SerializeField, FormerlySerializedAs("toggle")] private bool m_Toggle;
        /// <summary>
        /// This field loads data saved under either of two former field names.
        /// </summary>
        [SerializeField, FormerlySerializedAs("m_LocOffLabel"), FormerlySerializedAs("m_LocToggledLabel")] private I2.Loc.LocalizedString m_ToggledLabel;
        [SerializeField, FormerlySerializedAs("m_OffSprite")] private Sprite m_ToggledSprite;
        [SerializeField, FormerlySerializedAs("m_OffColor")] private Color m_ToggledColor = Color.clear;
        [SerializeField, FormerlySerializedAs("m_OffHighlightColor")] private Color m_ToggledHighlightColor = Color.clear;

        public string label { get { return m_Label; } }
        public Sprite sprite { get { return m_Sprite; } }
        public Color color { get { return m_Color; } }
        public Color highlightColor { get { return m_HighlightColor; } }

        /// <summary>
        /// Nothing here checks isToggle before exposing the toggled values; callers decide which
        /// set to use.
        /// </summary>
        public bool isToggle { get { return m_Toggle; } }
        public string toggledLabel { get { return m_ToggledLabel; } }
        public Sprite toggledSprite { get { return m_ToggledSprite; } }
        public Color toggledColor { get { return m_ToggledColor; } }
        public Color toggledHighlightColor { get { return m_ToggledHighlightColor; } }
    }
}
