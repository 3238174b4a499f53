/*
 * Holds the ScoreData entries for one board, serialized as an object array named "scores" at
 * version 1.
 */
using BeauData;
using BeauUtil;
using System;
using System.Collections.Generic;

namespace Robo {
	public class ScoreboardData : ISerializedObject, ISerializedVersion {
		public const int MaxScores = 5;

		public ushort Version {
			get { return 1; }
		}

		public List<ScoreData> scores = new List<ScoreData>();

		public void Serialize(Serializer ioSerializer) {
			ioSerializer.ObjectArray<ScoreData>("scores", ref scores);
		}
	}
}
