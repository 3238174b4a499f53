/*
 * Asset that owns the list of RobotTag assets and the localized category labels, and answers
 * lookups by tag GUID. OnEnable builds a GUID-keyed dictionary from m_Tags, which GetString,
 * GetTag and GetCatergory use. GetTags scans the array by category instead.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

[UnityEngine.CreateAssetMenu(fileName="Robot Tag Library",menuName="UGC/Robot Tag Library", order=0)]
public class RobotTagLibrary : UnityEngine.ScriptableObject
{
    [Header("Catergory Labels")]
    [SerializeField]
    private LocalizedString m_ActionLabel;
    [SerializeField]
    private LocalizedString m_TraitLabel;
    [SerializeField]
    private LocalizedString m_ControlsLabel;


    [Header("Tags")]
    [SerializeField]
    private RobotTag[] m_Tags;

    /// <summary>
    /// Filled only in OnEnable.
    /// </summary>
    private Dictionary<Guid, RobotTag> m_Dictionary = new Dictionary<Guid, RobotTag>();

    public string actionLabel => this.m_ActionLabel;

    public string traitLabel => this.m_TraitLabel;

    public string controlsLabel => this.m_ControlsLabel;

    public string GetString(Guid inTagID)
    {
        if (m_Dictionary.ContainsKey(inTagID)){
            // The localized tag converts implicitly to string; an unknown id gives the literal
            // "Missing Tag".
            return m_Dictionary[inTagID].tag;
        }
        return "Missing Tag";
    }

    /// <summary>
    /// Appends to outStrings without clearing it, one string per id, in input order.
    /// </summary>
    public void GetStrings(List<Guid> inIDs, List<String> outStrings)
    {
        foreach (var id in inIDs)
        {
            outStrings.Add(GetString(id));
        }
    }

    private void OnEnable() {
        this.m_Dictionary.Clear();
        foreach (var tag in this.m_Tags)
        {
            // Dictionary.Add throws on a repeated id, for example two tags whose ids failed to
            // parse and both became Guid.Empty.
            this.m_Dictionary.Add(tag.id, tag);
        }
    }

    public void GetTags(RobotTag.Category inCategory, List<RobotTag> outTags) {
        outTags.Clear();

        foreach (var tag in this.m_Tags)
        {
            if (tag.category == inCategory) {
                outTags.Add(tag);
            }
        }
    }

    public bool GetTag(Guid inTagID, out RobotTag outTag) {
        return m_Dictionary.TryGetValue(inTagID, out outTag);
    }

    public RobotTag.Category GetCatergory(Guid inTagID) {
        if (this.m_Dictionary.TryGetValue(inTagID, out var tag)) {
            return tag.category;
        } 
        // Unknown ids fall back to Other.
        return RobotTag.Category.Other;
    }
}
