/*
 * Save data holding one ScoreboardData per string key, written as a map named "scores" at
 * serialization version 1.
 */
using BeauData;
using BeauUtil;
using System;
using System.Collections.Generic;

namespace Robo {
	public class HighscoresData : ISerializedObject, ISerializedVersion {
		public ushort Version {
			get { return 1; }
		}

		public Dictionary<string, ScoreboardData> scoreboards = new Dictionary<string, ScoreboardData>();

		public void Serialize(Serializer ioSerializer) {
			ioSerializer.ObjectMap("scores", ref scoreboards);
		}
	}
}
