/*
 * Designer-edited asset for one entry of a hotkey context menu. It records the action the entry
 * triggers, the platforms it applies to, its localized label, the contexts in which it is shown
 * and in which it is enabled, an optional shortcut label and an optional submenu. Entries nest
 * through the submenu array and form a tree of assets. The class holds no logic: each property
 * returns its serialized field, and the array properties return the stored array itself, so
 * editing an element changes the loaded asset.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;

namespace Robo {
    [CreateAssetMenu(menuName = "Robo/Contextual/ContextMenuHotKeyData", fileName = "ContextMenuHotKeyData")]
    public class ContextHotKeyMenuData : ScriptableObject
    {
        #region Inspector

        public enum ContextPlatform {
            Both,
            Desktop,
            VR
        }

        public enum DynamicSubMenuType {
            ChangeJoint,
        }

        /// <summary>
        /// Values are implicit and Unity stores enum fields as numbers, so inserting or reordering
        /// members changes the action that existing assets load. Only appending keeps saved assets
        /// unchanged.
        /// </summary>
        public enum HotKeyMenuAction
        {
            None, // Skip
            SelectAll,
            RecenterCamera,
            Undo,
            Redo,
            AlignToWorld,
            SendToGround,
            DeleteRobot,
            Focus,
            Copy,
            Paste,
            DeleteSelection,
            Group,
            Ungroup,
            EditProperties,
            EditControls,
            SelectAllConnected,
            ChangeJoint,
            ChangeTransmitter
        }

        /// <summary>
        /// Numbers are pinned explicitly so serialized context arrays keep their meaning. They
        /// differ from HotKeyHUDContext's values for the same names, for example NothingSelected is
        /// 1 here and 0 there.
        /// </summary>
        public enum HotKeyMenuContext
        {
            // all contexts will use the right selected HotKeyCode
            Any = 0,
            // Only when nothing is selected
            NothingSelected = 1,
            SelectedJoint = 2,
            SelectedPart = 3,
            // Only when there are parts in the selection that can be grouped together
            SelectionGroupable = 4,
            // Only when there are selected parts that have been grouped together
            SelectionUngroupable = 5,
            CanUndo = 6,
            CanRedo = 7,
            GrabToolActive = 8,
            ClipBoardFilled = 9,
            RobotExists = 10,
            SelectedPropertyPart = 11,
            SelectedControllablePart = 12,
            SelectedChangeableJoint = 13,
            BuildRobotExistsAndEditable = 14
        }

        [SerializeField] private ContextPlatform m_ValidPlatforms = ContextPlatform.Both;
        [SerializeField] private HotKeyMenuAction m_MenuAction = HotKeyMenuAction.SelectAll;

        [SerializeField] private LocalizedString m_ActionLocalizationKey = string.Empty;

        /// <summary>
        /// Both context arrays name the same former field, so an asset saved with the old single
        /// array loads its values into each of them. The visible list has no initializer, while the
        /// active list defaults to Any alone.
        /// </summary>
        [SerializeField, FormerlySerializedAs("m_ValidHotKeyContexts")] private HotKeyMenuContext[] m_VisibleHotKeyContexts;
        [SerializeField, FormerlySerializedAs("m_ValidHotKeyContexts")] private HotKeyMenuContext[] m_ActiveHotKeyContexts = new HotKeyMenuContext[] { HotKeyMenuContext.Any };

        [SerializeField] private bool m_HasShortcut = false;
        [SerializeField] private LocalizedString m_ShortcutLocalizationKey = string.Empty;
        /// <summary>
        /// This code is set by default even when m_HasShortcut is false.
        /// </summary>
        [SerializeField] private HotKeyCode m_ShortcutHotKeyCode = HotKeyCode.AlignToWorldAxes;
        /// <summary>
        /// According to its tooltip, this flag chooses whether the shortcut label comes from
        /// m_ShortcutHotKeyCode or from m_ShortcutLocalizationKey.
        /// </summary>
        [SerializeField, Tooltip("If true, provide a HotKeyCode for localizing the Shortcut Key. Otherwise provide a key.")]
        private bool m_UseKeyCodeNameForShortcut = false;

        [SerializeField, Tooltip("If true, an arrow will appear on this item to indicate a hover submenu")] private bool m_HasSubMenu = false;
        [SerializeField, Tooltip("If true, an arrow will appear on this item to indicate a hover submenu")] private bool m_IsSubMenuStatic = false;
        /// <summary>
        /// DynamicSubMenuType has one member, ChangeJoint (0), which is also the value an unset
        /// field holds.
        /// </summary>
        [SerializeField] private DynamicSubMenuType m_DynamicSubMenu;
        /// <summary>
        /// Defaults to an empty array rather than null, so a newly created asset can be iterated
        /// without a null check.
        /// </summary>
        [SerializeField] private ContextHotKeyMenuData[] m_SubMenuItems = new ContextHotKeyMenuData[0];

        #endregion // Inspector

        #region Properties
        public HotKeyMenuContext[] VisibleHotKeyContexts { get { return m_VisibleHotKeyContexts; } }
        public HotKeyMenuContext[] ActiveHotKeyContexts { get { return m_ActiveHotKeyContexts; } }
        public HotKeyMenuAction MenuAction { get { return m_MenuAction; } }

        public HotKeyCode ShortcutHotKeyCode { get { return m_ShortcutHotKeyCode; } }

        public ContextPlatform ValidPlatforms { get { return m_ValidPlatforms; } }

        public ContextHotKeyMenuData[] SubMenuItems { get { return m_SubMenuItems; } }

        public LocalizedString ActionLocalizationText { get { return m_ActionLocalizationKey; } }
        public LocalizedString ShortcutLocalizationKey { get { return m_ShortcutLocalizationKey; } }

        public bool UseKeyCodeNameForShortcut { get { return m_UseKeyCodeNameForShortcut; } }

        public bool HasSubMenu { get { return m_HasSubMenu; } }
        public bool HasShortcut { get { return m_HasShortcut; } }

        public bool IsSubMenuStatic { get { return m_IsSubMenuStatic; } }
        public DynamicSubMenuType DynamicSubMenu { get { return m_DynamicSubMenu; } }

        #endregion // Properties
    }
}
