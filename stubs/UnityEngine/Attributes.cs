// Stand-in for the Unity engine's serialization attributes and callback interface: markers only,
// read by the stand-in asset reader (AssetReader.cs) where the engine would read them.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field as serialized.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string inHeader) { }
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string inTooltip) { }
    }

    public sealed class SpaceAttribute : Attribute { }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }

    /// <summary>
    /// Base of the attributes that inspector drawers read.
    /// </summary>
    public abstract class PropertyAttribute : Attribute { }

    /// <summary>
    /// Called by the asset reader after it has filled an object.
    /// </summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}

namespace UnityEngine.Serialization
{
    /// <summary>
    /// An older name under which the field's data may be stored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : Attribute
    {
        public string oldName { get; private set; }

        public FormerlySerializedAsAttribute(string inOldName) { oldName = inOldName; }
    }
}

namespace UnityEngine.Assertions
{
    // Placeholder: nothing of the engine's assertions is used.
}

namespace UnityEngine.Rendering.Universal
{
    /// <summary>
    /// Stand-in for the render pipeline's shadow cascade setting; values are stored as numbers.
    /// </summary>
    public enum ShadowCascadesOption { }
}
