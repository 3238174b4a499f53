/*
 * Checks observable properties. Events fire only on a real change, in both typed and boxed form. A
 * separate isRead flag marks values that came from loading. The boxed ObjectValue converts input
 * or refuses it with an exception. PropertyArray presents several same-typed properties as one
 * value, reports when they differ, and listens to them only while referenced. ListProperty raises
 * one event per actual change to its contents.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BeauUtil;
using Xunit;

namespace Robo.Tests
{
    public class PropertyTests
    {
        [Fact]
        public void PropertyEventsOnChangeOnly()
        {
            // Assigning the value the property already holds raises neither event; only the change
            // to 2 is seen.
            var prop = new IntProperty(1);
            var seen = new List<int>();
            var boxed = new List<object>();
            prop.OnValueChanged += seen.Add;
            prop.OnObjectValueChange += boxed.Add;
            prop.Value = 1;
            prop.Value = 2;
            Assert.Equal(new[] { 2 }, seen);
            Assert.Equal(new object[] { 2 }, boxed);
            Assert.False(prop.isRead);

            // Reading back the same value sets isRead without a new event, and an ordinary
            // assignment clears the flag again.
            prop.SetReadValue(2);
            Assert.True(prop.isRead);
            Assert.Single(seen);
            prop.Value = 3;
            Assert.False(prop.isRead);

            var other = new IntProperty();
            // CopyReadValue copies only a value marked as read. After the plain assignment of 3
            // nothing is copied and other stays 0; after SetReadValue(4) the 4 comes across.
            other.CopyReadValue(prop);
            Assert.Equal(0, other.Value);
            prop.SetReadValue(4);
            other.CopyReadValue(prop);
            Assert.Equal(4, other.Value);
        }

        [Fact]
        public void ObjectValueConvertsAndRefuses()
        {
            IProperty quality = new GameSettingsProperties.QualityProperty(Quality.Low);
            // An int is taken as the enum's numeric value, so 3 yields Quality.High. A string is
            // refused with ArgumentException, and null resets the value to Quality.Off.
            quality.ObjectValue = 3;
            Assert.Equal(Quality.High, quality.ObjectValue);
            Assert.Equal(typeof(Quality), quality.ValueType);
            Assert.Throws<ArgumentException>(() => quality.ObjectValue = "High");
            quality.ObjectValue = null;
            Assert.Equal(Quality.Off, quality.ObjectValue);

            IProperty text = new StringProperty("a");
            text.CopyValue(new StringProperty("b"));
            Assert.Equal("b", text.ObjectValue);
            // Copying between properties of different value types throws InvalidCastException
            // instead of converting.
            Assert.Throws<InvalidCastException>(() => text.CopyValue(new IntProperty(1)));
        }

        [Fact]
        public void PropertyArrayReportsMixedValuesAndOneEventForABulkSet()
        {
            var a = new IntProperty(3);
            var b = new IntProperty(3);
            var c = new IntProperty(4);
            var array = new PropertyArray<int>(new List<IProperty> { a, b, c });
            var events = new List<(int, bool)>();
            // Starting values 3, 3 and 4 make the array mixed. After OnReferenced, one bulk set of
            // 5 writes all three and raises a single event with mixed false.
            array.OnValueChanged += (value, mixed) => events.Add((value, mixed));

            ((IRefCounted)array).OnReferenced();
            Assert.True(array.isMixedValue);
            array.Value = 5;
            Assert.Equal(new[] { (5, false) }, events);
            Assert.Equal(new[] { 5, 5, 5 }, new[] { a.Value, b.Value, c.Value });

            // Changing one member raises an event that still reports 5 but now flags the values as
            // mixed. GetValues then lists every member in order.
            b.Value = 6;
            Assert.Equal((5, true), events[1]);
            var values = new List<int>();
            array.GetValues(values);
            Assert.Equal(new[] { 5, 6, 5 }, values);

            ((IRefCounted)array).OnReleased();
            // After OnReleased, member changes no longer reach the array's event, yet all three
            // members remain in the array.
            b.Value = 7;
            Assert.Equal(2, events.Count);
            Assert.Equal(3, array.all.Count);
        }

        [Fact]
        public void PropertyArrayRefusesBadInput()
        {
            // A null list, an empty list and a member of another value type are each refused. A
            // single matching property gives the array that property's value.
            Assert.Throws<NullReferenceException>(() => new PropertyArray<int>((List<IProperty>)null));
            Assert.Throws<Exception>(() => new PropertyArray<int>(new List<IProperty>()));
            Assert.Throws<InvalidCastException>(() => new PropertyArray<int>(new List<IProperty> { new FloatProperty() }));
            Assert.Throws<InvalidCastException>(() => new PropertyArray<int>((IProperty)new StringProperty()));
            Assert.Equal(2, new PropertyArray<int>(new IntProperty(2)).Value);
        }

        [Fact]
        public void ListPropertyEvents()
        {
            // Add and Insert each raise an event, while writing the same element again does not.
            var list = new ListProperty<string>();
            int events = 0;
            list.OnValueChanged += _ => events++;
            list.Add("a");
            list.Insert(0, "b");
            list[0] = "b";
            Assert.Equal(2, events);
            // The change to "c" and the first Clear raise events. A Clear on an empty list, a
            // RemoveAll that matches nothing and a failed Remove raise none.
            list[0] = "c";
            list.Clear();
            list.Clear();
            Assert.Equal(4, events);
            Assert.Equal(0, list.RemoveAll(s => true));
            Assert.False(list.Remove("x"));
            Assert.Equal(4, events);

            IProperty prop = list;
            // An array assigned through ObjectValue replaces the contents. Reading ObjectValue
            // gives a ReadOnlyCollection, a non-list value throws ArgumentException, and null
            // empties the list without marking it read.
            prop.ObjectValue = new[] { "x", "y" };
            Assert.Equal(new[] { "x", "y" }, list.ToArray());
            Assert.IsType<ReadOnlyCollection<string>>(prop.ObjectValue);
            Assert.Throws<ArgumentException>(() => prop.ObjectValue = 5);
            prop.ObjectValue = null;
            Assert.Equal(0, list.Count);
            Assert.False(prop.isRead);

            // CopyValue replaces the contents with the other list's, leaving "z" at index 0.
            prop.CopyValue(new ListProperty<string>(new[] { "z" }));
            Assert.Equal(0, list.IndexOf("z"));
        }
    }
}
