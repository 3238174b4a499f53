/*
 * Serializable scene reference that holds a relative path and an asset GUID string, both read-only
 * after construction.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public struct ScenePath : System.IEquatable<ScenePath> {
    [SerializeField]
    [FormerlySerializedAs("relativePath")]
    private string m_RelativePath;
    [SerializeField]
    private string m_AssetGUID;

    public string relativePath => m_RelativePath;

    public string assetGUID => m_AssetGUID;

    public ScenePath(string inGuid, string inPath) {
        m_AssetGUID = inGuid;
        m_RelativePath = inPath;
    }

    /// <summary>
    /// Equality compares only relativePath, so values with the same path but different GUIDs are
    /// equal.
    /// </summary>
    public bool Equals(ScenePath other) { return this.relativePath == other.relativePath; }
}
