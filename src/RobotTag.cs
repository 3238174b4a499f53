/*
 * Asset for one robot tag: a localized label, a category, a badge sprite, colour and order, and a
 * GUID that identifies it. The GUID is saved only as the string m_SerializedId. The serialization
 * callbacks create that string once and parse it back into m_id after every load.
 */
using System;
using UnityEngine;

[UnityEngine.CreateAssetMenu(fileName = "Robot Tag", menuName = "UGC/Robot Tag", order = 1)]
public class RobotTag : ScriptableObject, UnityEngine.ISerializationCallbackReceiver
{
    [SerializeField] [ReadOnly]private string m_SerializedId = null;
    [SerializeField]
    private I2.Loc.LocalizedString m_Tag;

    [SerializeField] 
    private Category m_Category;

    public enum Category : int {
        Action,
        Control,
        Trait,
        DevOnly,
        Other,
        Challenge
    }

    [Header("Badge Details")]
    [SerializeField] private Sprite m_TagBadge;

    [SerializeField] private Color m_BadgeColor = Color.white;

    [SerializeField] private uint m_BadgeOrder;

    public I2.Loc.LocalizedString tag => this.m_Tag;

    public Category category => this.m_Category;

    public Sprite tagBadge => this.m_TagBadge;

    public Color badgeColor => this.m_BadgeColor;

    public uint badgeOrder => this.m_BadgeOrder;

    private Guid m_id;
    public Guid id => this.m_id;

    public void OnBeforeSerialize()
    {
        // Only an empty id gets a new GUID, so an existing id survives later serialization passes.
        if (string.IsNullOrEmpty(this.m_SerializedId)){
            this.m_id = System.Guid.NewGuid();
            this.m_SerializedId = this.m_id.ToString();
        }
    }

    public void OnAfterDeserialize()
    {
        // A missing or malformed string leaves id as Guid.Empty.
        if (!Guid.TryParse(this.m_SerializedId, out this.m_id)){
            this.m_id = default(Guid);
        }
    }
}
