using System;
using System.Collections.Generic;

namespace Algebraic
{
    /// <summary>
    /// The unit type: a single value that carries no information.
    /// </summary>
    public struct Unit
    {
        public static readonly Unit unit = default(Unit);
    }

    /// <summary>
    /// A sum type holding either a left (L) or a right (R) value.
    /// </summary>
    public struct Sum<L, R>
    {
        private bool m_IsRight;
        private L m_Left;
        private R m_Right;

        public static Sum<L, R> Inl(L inLeft) => new Sum<L, R>() { m_Left = inLeft };

        public static Sum<L, R> Inr(R inRight) => new Sum<L, R>() { m_IsRight = true, m_Right = inRight };

        public X Match<X>(Func<L, X> left, Func<R, X> right) => m_IsRight ? right(m_Right) : left(m_Left);

        public void Match(Action<L> left, Action<R> right) {
            if (m_IsRight)
                right(m_Right);
            else
                left(m_Left);
        }

        /// <summary>
        /// True when the held value, on whichever side, is null.
        /// </summary>
        public bool ContainsNull() => m_IsRight ? m_Right == null : m_Left == null;

        /// <summary>
        /// Swaps the sides: a left value becomes a right one and the other way round.
        /// </summary>
        public static Sum<R, L> Communitivity(Sum<L, R> inSum) =>
            inSum.m_IsRight ? Sum<R, L>.Inl(inSum.m_Right) : Sum<R, L>.Inr(inSum.m_Left);

        /// <summary>
        /// The right value once, or nothing for a left value.
        /// </summary>
        public IEnumerable<R> ToEnumerableRight() => m_IsRight ? new R[] { m_Right } : Array.Empty<R>();

        public static class Unsafe
        {
            /// <summary>
            /// 0 for a left value, 1 for a right value.
            /// </summary>
            public static int UnsafeGetInjection(Sum<L, R> a) => a.m_IsRight ? 1 : 0;

            public static object UnsafeGetObject(Sum<L, R> a) => a.m_IsRight ? (object)a.m_Right : a.m_Left;
        }
    }

    public static class SumUtil
    {
        /// <summary>
        /// Left holds the first item (Item1) and the rest (Item2) of a non-empty sequence; right
        /// holds Unit for an empty one.
        /// </summary>
        public static Sum<(T, IEnumerable<T>), Unit> ToSum<T>(this IEnumerable<T> L) {
            using (IEnumerator<T> e = L.GetEnumerator()) {
                if (!e.MoveNext())
                    return Sum<(T, IEnumerable<T>), Unit>.Inr(Unit.unit);
                return Sum<(T, IEnumerable<T>), Unit>.Inl((e.Current, System.Linq.Enumerable.Skip(L, 1)));
            }
        }
    }
}
