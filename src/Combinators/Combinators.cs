/*
 * Generic function plumbing. It composes functions, converts between curried and two-argument
 * forms, swaps argument order, converts between Unit-returning functions and actions, and negates
 * predicates.
 */
using System;
using UnityEngine;
using Algebraic;

//C for combinator namespace (haskell's lowercase I is okay)
namespace Combinators
{
    public static partial class C
    {
        #region composition

        /// <summary>
        /// f runs first and its result feeds g, so Compose(x =&gt; x + 1, x =&gt; x * 2) maps 3 to
        /// 8.
        /// </summary>
        public static Func<T1, T3> Compose<T1, T2, T3>(this Func<T1, T2> f, Func<T2, T3> g)
        {
            return t1 => g(f(t1));
        }
        
        public static Action<T1> Compose<T1, T2>(this Func<T1, T2> f, Action<T2> g)
        {
            return t1 => g(f(t1));
        }

        public static Func<T1, T2, T3> Uncurry<T1, T2, T3>(this Func<T1, Func<T2, T3>> f) 
        {
            // The closure applies f to t1 on each call, so any work f does before returning its
            // inner function is repeated on every call.
            return (T1 t1, T2 t2) => f(t1)(t2);
        }

        /// <summary>
        /// For f = (a, b) =&gt; a - b, Curry(f)(5)(2) evaluates f(5, 2) = 3.
        /// </summary>
        public static Func<T1, Func<T2,T3>> Curry<T1, T2, T3>(this Func<T1, T2, T3> f) 
        {
            return t1 => t2 => f(t1, t2);
        }
        public static T1 Id<T1>(T1 x) => x;

        /// <summary>
        /// Exchange(f)(2, 5) calls f(5, 2).
        /// </summary>
        public static Func<T2, T1, T3> Exchange<T1, T2, T3>(this Func<T1, T2, T3> f)
        {
            return (t2, t1) => f(t1, t2);
        }
        #endregion

        #region unit operations
        /// <summary>
        /// The Unit result is discarded.
        /// </summary>
        public static Action<T1> ToAction<T1>(this Func<T1, Unit> f) {
            return t1 => f(t1);
        }

        public static Func<T1, Unit> ToFunc<T1>(this Action<T1> f) {
            return t1 => {
                f(t1);
                return Unit.unit;
            };
        }

        public static Func<T1, bool> Not<T1>(this Func<T1, bool> f)
            => f.Compose(b => !b);
        

        /// Get a lazy function 
        public static Func<bool> Not(this Func<bool> f) {
            // f is re-evaluated on every call of the returned function, not captured once.
            return () => !f();
        }
        #endregion

        /// <summary>
        /// No-Operation. Allocation-free alternative to (() => {}) comparable to nullptr in C++
        /// </summary>
        public static Action Nop => () => { };

        public static void Apply(this Action f)
        {
            f();
        }


    }
}
