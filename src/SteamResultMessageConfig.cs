/*
 * Asset holding twelve localized messages for result outcomes such as a missing file, denied
 * access, no connection, a timeout or a general failure. Each message is exposed through a
 * read-only property of the matching name. It maps nothing itself, and callers pick the message
 * they need.
 */
using I2.Loc;
using UnityEngine;

[CreateAssetMenu(fileName="Result Message Config", menuName="UGC/Result Message Config", order = 0)]
public class SteamResultMessageConfig : ScriptableObject {

    [SerializeField]
    private LocalizedString m_FileNotFound = null;

    [SerializeField]
    private LocalizedString m_AccessDenied = null;

    [SerializeField]
    private LocalizedString m_NoConnection = null;

    [SerializeField]
    private LocalizedString m_ParentalControlRestricted = null;

    [SerializeField]
    private LocalizedString m_Timeout = null;

    [SerializeField]
    private LocalizedString m_RegionLocked = null;
    [SerializeField]
    private LocalizedString m_GSOwnerDenied = null;
    [SerializeField]
    private LocalizedString m_IPBanned = null;
    [SerializeField]
    private LocalizedString m_ServiceUnavailable = null;
    [SerializeField]
    private LocalizedString m_LimitExceeded = null;
    [SerializeField]
    private LocalizedString m_Pending = null;
    [SerializeField]
    private LocalizedString m_Fail = null;

    /// <summary>
    /// Each property returns its serialized field directly; no translation or fallback happens
    /// here.
    /// </summary>
    public LocalizedString FileNotFound => m_FileNotFound;

    public LocalizedString AccessDenied => m_AccessDenied;

    public LocalizedString NoConnection => m_NoConnection;

    public LocalizedString ParentalControlRestricted => m_ParentalControlRestricted;

    public LocalizedString Timeout => m_Timeout;

    public LocalizedString RegionLocked => m_RegionLocked;

    public LocalizedString GSOwnerDenied => m_GSOwnerDenied;

    public LocalizedString IPBanned => m_IPBanned;

    public LocalizedString ServiceUnavailable => m_ServiceUnavailable;

    public LocalizedString LimitExceeded => m_LimitExceeded;

    public LocalizedString Pending => m_Pending;

    public LocalizedString Fail => m_Fail;

}
