/*
 * Observable list that wraps a List<T> and passes a read-only view of it to OnValueChanged and
 * OnObjectValueChange after a change. The indexer setter, Remove, RemoveAll and Clear stay silent
 * when nothing changes. Add, Insert, RemoveAt and the range methods notify on every call. The list
 * is also exposed through IProperty, where setting ObjectValue replaces the contents.
 */
using BeauData;
using BeauUtil;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Robo {
	public class ListProperty<T> : IProperty, IEnumerable<T> {
		public delegate void ValueChangeDelegate(ReadOnlyCollection<T> inNewValue);
		public event ValueChangeDelegate OnValueChanged;
		public event Action<object> OnObjectValueChange;

		// CREATION

		public ListProperty() { 
			m_Backing = new List<T>();
			// The read-only wrapper gives a live view of m_Backing, so this one instance is handed
			// to every listener and reflects later changes without being rebuilt.
			m_ReadOnly = new ReadOnlyCollection<T>(m_Backing);
		}

		public ListProperty(IEnumerable<T> inObjects) {
			m_Backing = new List<T>();
			m_Backing.AddRange(inObjects);
			m_ReadOnly = new ReadOnlyCollection<T>(m_Backing);
		}

		// SHARED PROPS
		public Type ValueType {
			get { return typeof(List<T>); }
		}

		object IProperty.ObjectValue {
			get { return m_ReadOnly; }
			// Null clears the list, notifying only if it held items. Any IEnumerable<T> replaces
			// the contents through SetRange. Anything else throws.
			set {
				if(value == null) {
					Clear();
				} else if(!(value is IEnumerable<T>)) {
					throw new ArgumentException("Type is not correct.");
				} else {
					SetRange((IEnumerable<T>) value);
				}
			}
		}

		bool IProperty.isRead {
			get {
				// Never marked as read, unlike Property<T>.
				return false;
			}
		}

		public void Notify() {
			if (OnValueChanged != null) {
				OnValueChanged.Invoke(m_ReadOnly);
			}
			OnObjectValueChange?.Invoke(m_ReadOnly);
		}


		// VALUE ACCESSORS

		public int Count {
			get { return m_Backing.Count; }
		}

		public T this[int i] {
			get { return m_Backing[i]; }
			set {
				// Setting an equal element raises no event. An out-of-range index throws from the
				// backing list before anything changes.
				if(!ValueEquals(m_Backing[i], value)) {
					m_Backing[i] = value;
					Notify();
				}
			}
		}

		public void Add(T inObject) {
			m_Backing.Add(inObject);
			Notify();
		}

		public bool Remove(T inObject) {
			if(m_Backing.Remove(inObject)) {
				Notify();
				return true;
			}

			return false;
		}

		public void Insert(int inIndex, T inObject) {
			m_Backing.Insert(inIndex, inObject);
			Notify();
		}

		public void RemoveAt(int inIndex) {
			m_Backing.RemoveAt(inIndex);
			Notify();
		}

		public void AddRange(IEnumerable<T> inObjects) {
			m_Backing.AddRange(inObjects);
			Notify();
		}

		public void InsertRange(int inIndex, IEnumerable<T> inObjects) {
			m_Backing.InsertRange(inIndex, inObjects);
			Notify();
		}

		public void SetRange(IEnumerable<T> inObjects) {
			m_Backing.Clear();
			m_Backing.AddRange(inObjects);
			Notify();
		}

		public void RemoveRange(int inIndex, int inCount) {
			m_Backing.RemoveRange(inIndex, inCount);
			Notify();
		}

		public int RemoveAll(Predicate<T> inMatch) {
			int removed = m_Backing.RemoveAll(inMatch);
			if (removed > 0) {
				Notify();
			}
			return removed;
		}

		public void Clear() {
			if(m_Backing.Count > 0) {
				m_Backing.Clear();
				Notify();
			}
		}

		void IProperty.CopyValue(IProperty inOther) {
			// Replaces the contents without notifying. The cast throws InvalidCastException if
			// inOther is not a ListProperty<T>.
			m_Backing.Clear();
			m_Backing.AddRange(((ListProperty<T>) inOther).m_Backing);
		}

		public int IndexOf(T inObject) {
			return m_Backing.IndexOf(inObject);
		}

		public bool Exists(Predicate<T> inPredicate) {
			return m_Backing.Exists(inPredicate);
		}

		public T Find(Predicate<T> inPredicate) {
			return m_Backing.Find(inPredicate);
		}

		public int FindIndex(Predicate<T> inPredicate) {
			return m_Backing.FindIndex(inPredicate);
		}

		/// <summary>
		/// Two nulls count as equal and a null never equals a non-null. Otherwise T.Equals decides.
		/// </summary>
		private static bool ValueEquals(T a, T b) {
			bool nullA = a == null, nullB = b == null;
			return (nullA && nullB) || (!nullA && a.Equals(b));
		}

		public T[] ToArray() {
			return m_Backing.ToArray();
		}

		private List<T> m_Backing;
		private ReadOnlyCollection<T> m_ReadOnly;


		/// <summary>
		/// Enumerators come straight from the backing list, so changing the list while enumerating
		/// makes the enumerator throw.
		/// </summary>
		IEnumerator<T> IEnumerable<T>.GetEnumerator() {
			return m_Backing.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return m_Backing.GetEnumerator();
		}
	}
}
