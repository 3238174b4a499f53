/*
 * Observable single-value container that Unity serializes through m_Value. Setting a value stores
 * it and notifies only when it differs from the current one. isRead records whether the last write
 * came from loading, through SetReadValue or Unity deserialization, and a normal Value set clears
 * it. CopyReadValue uses that flag to copy only loaded values. The sealed subclasses give
 * concrete, non-generic types for common value types.
 */
using BeauUtil;
using System;
using UnityEngine;

namespace Robo {
	[Serializable]
	public class Property<T> : IProperty, ISerializationCallbackReceiver {
		public delegate void ValueChangeDelegate(T inValue);
		public event ValueChangeDelegate OnValueChanged;
		public event Action<object> OnObjectValueChange;

		/// <summary>
		/// Writing this field directly skips both the equality check and notification.
		/// </summary>
		[SerializeField] protected T m_Value;

		public virtual T Value {
			get { return m_Value; }
			set { SetValue(value, true, false); }
		}

		object IProperty.ObjectValue {
			get { return m_Value; }
			// Null becomes default(T). For an enum T, a value-type input goes through
			// Enum.ToObject, so an int 2 becomes the member whose value is 2. Any other type
			// mismatch throws ArgumentException.
			set {
				if(value == null) {
					Value = default(T);
				} else if(typeof(T).IsEnum && value.GetType().IsValueType) {
					Value = (T) Enum.ToObject(typeof(T), value);
				} else if(!(value is T)) {
					throw new ArgumentException(string.Format("Value type {0} is not expected type {1}.", value.GetType().Name, typeof(T).Name));
				} else {
					Value = (T) value;
				}
			}
		}

		public Type ValueType {
			get { return typeof(T); }
		}

		public bool isRead { get; private set; }

		public Property() {
			m_Value = default(T);
		}

		public Property(T inValue) {
			m_Value = inValue;
		}

		/// <summary>
		/// isRead is set before the equality check, so setting Value to the value it already holds
		/// still clears the read flag without notifying.
		/// </summary>
		private void SetValue(T inValue, bool inNotify, bool inRead) {
			isRead = inRead;
			if (!ValueEquals(inValue)) {
				m_Value = inValue;
				if(inNotify) {
					Notify();
				}
			}
		}

		public override string ToString() {
			return m_Value == null ? string.Empty : m_Value.ToString();
		}

		public void Notify() {
			if(OnValueChanged != null) {
				OnValueChanged(m_Value);
			}
			OnObjectValueChange?.Invoke(m_Value);
		}

		public bool ValueEquals(T inValue) {
			// Two nulls are equal. Value types are never null, so for them Equals decides.
			return ((m_Value == null && inValue == null) || (m_Value != null && m_Value.Equals(inValue)));
		}

		/// <summary>
		/// The cast throws if inOther is not a Property&lt;T&gt;. Copying goes through the Value
		/// setter, so it notifies on change and clears isRead.
		/// </summary>
		public void CopyValue(IProperty inOther) {
			Value = ((Property<T>) inOther).Value;
		}

		public void SetReadValue(T inValue) {
			SetValue(inValue, true, true);
		}

		/// <summary>
		/// Copies only when the source was loaded. The copy uses the Value setter, so this
		/// property's isRead becomes false.
		/// </summary>
		public void CopyReadValue(Property<T> inOther) {
			if (inOther.isRead) {
				Value = inOther.Value;
			}
		}

		/// <summary>
		/// Values restored by Unity count as read, like SetReadValue, but no event is raised.
		/// </summary>
		void ISerializationCallbackReceiver.OnAfterDeserialize() {
			isRead = true;
		}

		void ISerializationCallbackReceiver.OnBeforeSerialize() {
		}
	}

	[Serializable]
	public sealed class FloatProperty : Property<float> {
		public FloatProperty() { }
		public FloatProperty(float inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class IntProperty : Property<int> {
		public IntProperty() { }
		public IntProperty(int inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class StringProperty : Property<string> {
		public StringProperty() { }
		public StringProperty(string inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class BoolProperty : Property<bool> {
		public BoolProperty() { }
		public BoolProperty(bool inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class ColorProperty : Property<Color> {
		public ColorProperty() { }
		public ColorProperty(Color inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class Vector3Property : Property<Vector3> {
		public Vector3Property() { }
		public Vector3Property(Vector3 inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class QuaternionProperty : Property<Quaternion> {
		public QuaternionProperty() { }
		public QuaternionProperty(Quaternion inValue) : base(inValue) { }
	}

	[Serializable]
	public sealed class BoundsProperty : Property<Bounds> {
		public BoundsProperty() { }
		public BoundsProperty(Bounds inValue) : base(inValue) { }
	}
}
