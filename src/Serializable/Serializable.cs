/*
 * One type wraps a HashSet so it serializes as a list and rebuilds the set on load. The other
 * wraps a string as a serialized object that converts to and from string implicitly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Algebraic;
using BeauData;

namespace Serializable
{
	/// <summary>
	/// Serializable class-extension of HashSet<T> for Unity.
	/// Will serialize at runtime, so best to keep the size small.
	/// </summary>
	public class SerializableSet<T> : AbstractCustomSerializableObject<HashSet<T>, SerializableList<T>>, IEnumerable where T : BeauData.ISerializedObject
	{
		public SerializableSet(HashSet<T> inData) : base(inData)
		{
		}

		public bool Contains(T t)
		{
			return m_Data.Contains(t);
		}

		public IEnumerator GetEnumerator()
		{
			return m_Data.GetEnumerator();
		}

		protected override HashSet<T> DeSerializeData(SerializableList<T> inData)
		{
			// Equal items in the stored list collapse into one set entry.
			return new HashSet<T>(inData);
		}

		protected override SerializableList<T> SerializeData(HashSet<T> inData)
		{
			// The list follows the set's enumeration order, which the set does not define.
			SerializableList<T> list = new SerializableList<T>();
			list.AddRange(inData);
			return list;
		}
	}
}

namespace Serializable // String serialization that returns primitive string values in code
{
	public struct SerializableString : ISerializedObject
	{
		private string m_Value;

		public SerializableString(string inValue)
		{
			this.m_Value = inValue;
		}

		public string value
		{
			get { return (m_Value); }
			set { m_Value = value; }
		}

		/// <summary>
		/// Together with the conversion from string below, this lets the wrapper be used wherever a
		/// plain string is expected.
		/// </summary>
		public static implicit operator string(SerializableString ss)
		{
			return ss.m_Value;
		}

		public static implicit operator SerializableString(string s)
		{
			return new SerializableString(s);
		}

		public void Serialize(Serializer ioSerializer)
		{
			// The value is written and read under the field name "string", which must stay the
			// same for existing data to load.
			ioSerializer.Serialize("string", ref m_Value, FieldOptions.None);
		}
	}
}
