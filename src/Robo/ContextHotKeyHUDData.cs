/*
 * Holds, as an editor-created asset, a set of hot key codes with the contexts they count as valid
 * or invalid in, plus an optional localized tip; everything is set in the Inspector and read
 * through the getters below.
 */
using System.Collections;
using System.Collections.Generic;
using Algebraic;
using UnityEngine;

namespace Robo
{
    [CreateAssetMenu(menuName =  "Robo/Contextual/Contextual HotKeyData", fileName = "ContextualHotKeyData")]
    public class ContextHotKeyHUDData : ScriptableObject
    {
        [SerializeField] private HotKeyHUDContext[] m_validHotKeyContexts = new HotKeyHUDContext[] {};
        [SerializeField] private HotKeyHUDContext[] m_invalidHotKeyContexts = new HotKeyHUDContext[] {};
        /// <summary>
        /// Starts as a one-element array, so a new asset has a single default code slot, while both
        /// context arrays start empty rather than null.
        /// </summary>
        [SerializeField] private HotKeyCode[] m_hotKeyCodes = new HotKeyCode[1];

        public IEnumerable ValidHotKeyContexts
        {
            get { return m_validHotKeyContexts; }
        }

        public IEnumerable InvalidHotKeyContexts
        {
            get { return m_invalidHotKeyContexts; }
        }

        public IEnumerable<HotKeyCode> HotKeyCodes
        {
            get { return m_hotKeyCodes; }
        }

        [Header("Optional Fields")]
        [SerializeField, Tooltip("Can be left blank if info is already specified in HUD prefab. This is mainly for dynamic modifiers")]
        private StringOption m_DynamicLocalizedTip;

        public StringOption LocalizedTip
        {
            get { return m_DynamicLocalizedTip; }
        }
    }
}
