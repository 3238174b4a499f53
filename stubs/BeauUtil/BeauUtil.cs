// Stand-in for the BeauUtil utility library: the inspector attribute and the reference-counting
// interface that the game's code uses.
using System;

namespace BeauUtil
{
    /// <summary>
    /// Inspector only: shows the field while the named field is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ShowIfFieldAttribute : Attribute
    {
        public ShowIfFieldAttribute(string inFieldName) { }
    }

    /// <summary>
    /// The caller counts references and calls OnReferenced on the first and OnReleased on the last.
    /// </summary>
    public interface IRefCounted
    {
        int ReferenceCount { get; set; }
        void OnReferenced();
        void OnReleased();
    }
}

namespace BeauUtil.Debugger
{
    // Placeholder: nothing of BeauUtil's debugger is used.
}
