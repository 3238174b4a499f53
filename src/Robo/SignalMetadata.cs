/*
 * Asset holding a signal's localized title and description, its icon and its signal number, all
 * exposed read-only.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;

namespace Robo
{
    [CreateAssetMenu(menuName = "Robo/Metadata/Signal Metadata", fileName = "SignalMetadata")]
    public class SignalMetadata : ScriptableObject
    {
        [SerializeField] private LocalizedString m_LocTitle = null;
        [SerializeField] private LocalizedString m_LocDescription = null;
        /// <summary>
        /// FormerlySerializedAs keeps values that were saved under the older field names "icon" and
        /// "signal".
        /// </summary>
        [SerializeField, FormerlySerializedAs("icon")] private Sprite m_Icon = null;
        [SerializeField, FormerlySerializedAs("signal")] private int m_Signal;
        
        #region Accessors

        /// <summary>
        /// The localized strings are converted to plain strings on each access.
        /// </summary>
        public string title { get { return m_LocTitle; } }
        public string description { get { return m_LocDescription; } }
        public Sprite icon { get { return m_Icon; } }
        public int signal { get { return m_Signal; } }
        

        #endregion // Accessors


    }
}
