/*
 * Small extension helpers. They compute running reductions over a sequence, cache a function's
 * results per input, read from a stack, queue or nullable without throwing, and deconstruct
 * dictionary pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Combinators
{
	public static partial class C
	{

		public static IEnumerable<T> Scan<T>(this IEnumerable<T> l, T id, Func<T, T, T> op) {
			return l.ReduceTabulate(id, op);
		}

		/// <summary>
		/// Lazy, and yields the accumulator after each element without yielding id itself. For
		/// [1,2,3] with id 0 and +, it yields 1, 3, 6. An empty input yields nothing.
		/// </summary>
		public static IEnumerable<Y> ReduceTabulate<X, Y>(this IEnumerable<X> l, Y id, Func<Y, X, Y> f) {
			Y acc = id;
			foreach (X x in l)
				yield return (acc = f(acc, x));
		}

		/// <summary>
		/// The dictionary is captured by the returned delegate. Each distinct input calls f once,
		/// and its result is kept for as long as that delegate lives.
		/// </summary>
		public static Func<I, O> Memoize<I, O>(Func<I, O> f) {
			Dictionary<I, O> mem = new Dictionary<I, O>();
			return i => {
				if (mem.TryGetValue(i, out O rtn))
					return rtn;
				return mem[i] = f(i);
			};
		}

		public static bool TryPop<T>(this Stack<T> s, out T head) {
			if (s.Count > 0) {
				head = s.Pop();
				return true;
			}
			head = default;
			return false;
		}

		public static bool TryDequeue<T>(this Queue<T> q, out T next) {
			if (q.Count > 0) {
				next = q.Dequeue();
				return true;
			}
			next = default;
			return false;
		}

		public static bool TryGet<T>(this T? self, out T value) where T : struct {
			if (self.HasValue) {
				value = self.Value;
				return true;
			}
			value = default;
			return false;
		}

		public static void Deconstruct<K, V>(this KeyValuePair<K, V> p, out K key, out V value) {
			key = p.Key;
			value = p.Value;
		}
	}
}
