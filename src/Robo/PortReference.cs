/*
 * Small serializable records for ports: a reference to a port target, and an assignment's port
 * count with handling for an older saved layout.
 */
using System;
using BeauData;
using BeauUtil;
using UnityEngine.Assertions;
using static Robo.SerializationUtility;

namespace Robo {
	public struct PortReference : ISerializedObject, ISerializedVersion {
		public uint targetRuntimeId;
		public uint targetSerializableId;

		public ushort Version => 1;
		
		public void Serialize(Serializer ioSerializer)
		{
			// Only the serializable id is saved, under the name "index"; targetRuntimeId is left
			// untouched when reading.
			ioSerializer.Serialize("index", ref targetSerializableId);
		}
	}

	public struct PortAssignmentData : ISerializedObject, ISerializedVersion {
		public int PortCount;
		public int PageNumber;
		
		public ushort Version => 2;

		public void Serialize(Serializer ioSerializer)
		{
			if (ioSerializer.ObjectVersion >= 1) {
                
				ioSerializer.Serialize("count", ref PortCount);
				// At object version 1, a "pages" field is serialized through a throwaway local, so
				// its value is discarded.
				if (ioSerializer.ObjectVersion <= 1) {
					int _ignored = 0;
					ioSerializer.Serialize("pages", ref _ignored);
				}
				// PageNumber is reset to 0 whenever this branch runs, whether reading or writing.
				PageNumber = 0;
			}
		}
	}
}
