/*
 * Gives HotKey a concrete, serializable Property type.
 */
using System;

namespace Robo
{
    [Serializable]
    public sealed class HotKeyProperty : Property<HotKey>
    {
        public HotKeyProperty() { }
        public HotKeyProperty(HotKey inValue) : base(inValue) { }
    }
}
