/*
 * Binds one or more Property<T> so they can be read and written as one value. Reading Value
 * returns the first property's value. Writing sets every property and then fires a single
 * OnValueChanged with the mixed flag. Listeners on the wrapped properties are attached when the
 * IRefCounted reference is taken and removed on release, and until then isMixedValue is computed
 * only by the Value setter. While attached, changes made directly to a wrapped property are
 * relayed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BeauUtil;
using UnityEngine;

namespace Robo {
	public class PropertyArray<T> : IRefCounted {
		public delegate void ValueChangeDelegate(T inValue, bool inIsMixed);
		public event ValueChangeDelegate OnValueChanged;

		/// <summary>
		/// True when at least one property differs from the first. UpdateMixedValue recomputes it.
		/// </summary>
		private bool m_IsMixedValue;
		private Property<T>[] m_Properties;
		private ReadOnlyCollection<Property<T>> m_PropertiesReadOnly;
		/// <summary>
		/// Set while Value writes each property, so the per-property events those writes raise
		/// don't each fire OnValueChanged.
		/// </summary>
		private bool m_IgnorePropertyEvents;

		public T Value {
			get { return m_Properties == null ? default(T) : m_Properties[0].Value; }
			set {
				if (m_Properties != null) {
					// A mixed array is written even if the first property already holds value, so
					// every entry ends up equal.
					if (isMixedValue || !m_Properties[0].ValueEquals(value)) {
						m_IgnorePropertyEvents = true;
						for (int i = 0; i < m_Properties.Length; i++) {
							m_Properties[i].Value = value;
						}
						m_IgnorePropertyEvents = false;

						UpdateMixedValue();

						if(OnValueChanged != null) {
							OnValueChanged(value, m_IsMixedValue);
						}
					}
				}
			}
		}

		public Type ValueType {
			get { return typeof(T); }
		}

		public bool isMixedValue {
			get { return m_IsMixedValue; }
		}

		public IReadOnlyList<Property<T>> all {
			get {
				if (m_PropertiesReadOnly == null) {
					// Built once, on first access, over the same array.
					m_PropertiesReadOnly = new ReadOnlyCollection<Property<T>>(m_Properties);
				}
				return m_PropertiesReadOnly;
			}
		}

		/// <summary>
		/// Creates a PropertyArray, binding together the specified attributes.
		/// </summary>
		public PropertyArray(List<IProperty> inProperties) {
			if (inProperties == null)
				throw new NullReferenceException("Properties list is null.");

			if (inProperties.Count == 0)
				throw new Exception("Properties list is empty.");

			m_Properties = new Property<T>[inProperties.Count];
			for (int i = 0; i < m_Properties.Length; i++) {
				// This checks only the reported ValueType. The cast below still throws if the
				// object is not a Property<T>.
				if (!inProperties[i].ValueType.Equals(typeof(T))) {
					throw new InvalidCastException("Cannot cast property value type.");
				}
				m_Properties[i] = (Property<T>)inProperties[i];
			}
		}

		public PropertyArray(IProperty inProperty) {
			if (inProperty == null)
				throw new NullReferenceException("Property list is null.");

			if (!inProperty.ValueType.Equals(typeof(T))) {
				throw new InvalidCastException("Cannot cast property value type.");
			}
			m_Properties = new Property<T>[1];
			m_Properties[0] = (Property<T>)inProperty;
		}

		public PropertyArray(List<Property<T>> inProperties) {
			if (inProperties == null)
				throw new NullReferenceException("Properties list is null.");

			if (inProperties.Count == 0)
				throw new Exception("Properties list is empty.");

			// ToArray copies the list, so later changes to inProperties do not affect this
			// binding.
			m_Properties = inProperties.ToArray();
		}

		public PropertyArray(Property<T> inProperty) {
			if (inProperty == null)
				throw new NullReferenceException("Property is null.");

			m_Properties = new Property<T>[1];
			m_Properties[0] = inProperty;
		}

		/// <summary>
		/// Clears outValues first, then adds one entry per property in array order.
		/// </summary>
		public void GetValues(List<T> outValues) {
			outValues.Clear();
			for (int i = 0; i < m_Properties.Length; i++) {
				outValues.Add(m_Properties[i].Value);
			}
		}

		int IRefCounted.ReferenceCount { get; set; }

		void IRefCounted.OnReferenced() {
			InitListeners();
		}

		void IRefCounted.OnReleased() {
			DeregisterListeners();
		}

		private void InitListeners() {
			for (int i = 0; i < m_Properties.Length; i++) {
				m_Properties[i].OnValueChanged += OnPropertyValueChanged;
			}

			UpdateMixedValue();
		}

		private void DeregisterListeners() {
			for (int i = 0; i < m_Properties.Length; i++) {
				m_Properties[i].OnValueChanged -= OnPropertyValueChanged;
			}
		}

		/// <summary>
		/// The argument is ignored. Listeners get the first property's value, which is not
		/// necessarily the one that changed.
		/// </summary>
		private void OnPropertyValueChanged(T inValue) {
			if (m_IgnorePropertyEvents)
				return;

			UpdateMixedValue();

			if(OnValueChanged != null) {
				OnValueChanged(m_Properties[0].Value, m_IsMixedValue);
			}
		}

		private void UpdateMixedValue() {
			m_IsMixedValue = false;
			T val = m_Properties[0].Value;
			// Each property after the first is compared with the first. For values 3, 3, 4 the
			// flag is set at index 2. With a single property the loop does not run and the flag
			// stays false.
			for (int i = 1; i < m_Properties.Length; i++) {
				if (!isMixedValue && !m_Properties[i].ValueEquals(val)) {
					m_IsMixedValue = true;
					break;
				}
			}
		}
	}
}
