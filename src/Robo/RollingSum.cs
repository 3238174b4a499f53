/*
 * Keeps a time-windowed total. Add stamps each value with Time.time, and Read drops entries older
 * than the duration before reducing the rest with the group's operation. The float subclass sums
 * by addition.
 */
using Algebraic;
using InductiveTypes;
using UnityEngine;

namespace Robo {
	public class RollingSum<T> {
		public RollingSum(Group<T> group, float duration) {
			m_Queue = new ReducedQueue<stampedT, T>((stampedT a) => a.t, group);
			m_Duration = duration;
		}
		
		private float m_Duration = 1.0f;

		protected ReducedQueue<stampedT, T> m_Queue;

		public void Add(T t) {
			m_Queue.Enqueue(new stampedT() { time = Time.time, t = t });
		}

		/// <summary>
		/// Drops the values older than the window before reducing.
		/// </summary>
		public T Read() {
			Trim();

			return m_Queue.Reduce();
		}

		public void Trim() {
			float t = Time.time;
			// With duration 2 at time 10, entries stamped before 8 are dropped. One stamped
			// exactly 8 stays.
			while(!m_Queue.Empty() && m_Queue.Peek().time < t - m_Duration) {
				m_Queue.Dequeue();
			}
		}

		public void Reset() {
			m_Queue.Clear();
		}
		
		protected struct stampedT {
			public float time;
			public T t;
		}
	}

	public class RollingSum : RollingSum<float> {
		public RollingSum(float duration) : base(GroupInstances.FloatPlus, duration) { }

		/// <summary>
		/// Drops the oldest entries until the total is at most maxValue, or the queue is empty.
		/// </summary>
		public void Clamp(float maxValue) {
			while(!m_Queue.Empty() && m_Queue.Reduce() > maxValue) {
				m_Queue.Dequeue();
			}
		}
	}
}
