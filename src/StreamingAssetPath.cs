/*
 * Serializable path relative to Unity's StreamingAssets folder that converts implicitly to and
 * from its relative string.
 */
using System;
using UnityEngine;


[Serializable]
public struct StreamingAssetPath : IEquatable<StreamingAssetPath> {
    public string relativePath;

    /// <summary>
    /// For relativePath "data/a.json" this is streamingAssetsPath + "/data/a.json"; equality
    /// compares relativePath only.
    /// </summary>
    public string fullPath => Application.streamingAssetsPath + "/" + this.relativePath;

    public bool Equals(StreamingAssetPath other) { return this.relativePath == other.relativePath; }

    public static implicit operator string (StreamingAssetPath inPath) => inPath.relativePath;

    public static implicit operator StreamingAssetPath (string inPath) => new StreamingAssetPath() { relativePath = inPath };
}
