/*
 * Extension methods on BeauData's Serializer that read or write a Property<T> under a field name.
 * Each copies the property's current value into a local and passes it by ref to the matching
 * Serializer call. When the serializer is reading, the result is stored with SetReadValue, which
 * marks the property as read and notifies if the value changed. When writing, the property is left
 * untouched.
 */
using BeauData;
using System;
using UnityEngine;

namespace Robo {
	static public class PropertySerializationExt {
		public static void StringProperty(this Serializer ioSerializer, string inName, Property<string> inProp) {
			// The local starts from the current value, which is what gets written when the
			// serializer is writing.
			string val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				// SetReadValue marks isRead even when the loaded value equals the current one, but
				// it notifies only on a change.
				inProp.SetReadValue(val);
			}
		}

		/// <summary>
		/// The Enum constraint routes the value through the serializer's enum-specific call rather
		/// than the generic Serialize.
		/// </summary>
		public static void EnumProperty<E>(this Serializer ioSerializer, string inName, Property<E> inProp) where E : Enum {
			E val = inProp.Value;
			ioSerializer.Enum<E>(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void IntProperty(this Serializer ioSerializer, string inName, Property<int> inProp) {
			int val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void FloatProperty(this Serializer ioSerializer, string inName, Property<float> inProp) {
			float val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void BoolProperty(this Serializer ioSerializer, string inName, Property<bool> inProp) {
			bool val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void ColorProperty(this Serializer ioSerializer, string inName, Property<Color> inProp) {
			Color val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void Vector3Property(this Serializer ioSerializer, string inName, Property<Vector3> inProp) {
			Vector3 val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void QuaternionProperty(this Serializer ioSerializer, string inName, Property<Quaternion> inProp) {
			Quaternion val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		public static void BoundsProperty(this Serializer ioSerializer, string inName, Property<Bounds> inProp) {
			Bounds val = inProp.Value;
			ioSerializer.Serialize(inName, ref val);
			if (ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}

		/// <summary>
		/// T must implement ISerializedObject, so the value is serialized as a nested object
		/// through Serializer.Object.
		/// </summary>
		public static void ObjectProperty<T>(this Serializer ioSerializer, string inName, Property<T> inProp) where T : ISerializedObject {
			T val = inProp.Value;
			ioSerializer.Object(inName, ref val);
			if(ioSerializer.IsReading) {
				inProp.SetReadValue(val);
			}
		}
	}
}
