/*
 * Type-erased property contract: read or write the value as an object, copy it from another
 * property, notify, and observe changes. The metadata interface pairs a key with validation.
 */
using System;

namespace Robo
{
    public interface IProperty
    {
        Type ValueType { get; }

        void Notify();
        void CopyValue(IProperty inOther);
        bool isRead { get; }

        object ObjectValue { get; set; }
        event Action<object> OnObjectValueChange;
    }

    public interface IPropertyMetadata
    {
        string key { get; }

        bool Validate(IProperty inProp);
    }
}
