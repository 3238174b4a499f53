/*
 * Gives Property<Range> a concrete serializable class with an empty constructor and a value
 * constructor.
 */
using UnityEngine;

namespace Robo
{
    [System.Serializable]
    public class RangeProperty : Property<Range>
    {
        public RangeProperty() { }

        public RangeProperty(Range inValue) : base(inValue) { }
    }
}
