using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using static Combinators.C;

namespace Algebraic
{
    /// <summary>
    /// This class creates the sematics of an option type.
    /// </summary>
    public struct Option<T>
    {
        /// <summary>
        /// The left Unit side means None and the right T side means Some.
        /// </summary>
        private Sum<Unit, T> val;

        /// <summary>
        /// Promote the Option from a product to a sum type.
        /// We will use the left Unit type as the None.
        /// </summary>
        /// <param name="val"></param>
        public Option(Sum<Unit, T> val) { this.val = val; }

        /// <summary>
        /// Any Unit argument yields None.
        /// </summary>
        public Option(Unit a) { this.val = Sum<Unit, T>.Inl(a); }

        public Option(T t) { this.val = Sum<Unit, T>.Inr(t); }

        /// <summary>
        /// Construct a sum where the left injector is the first type parameter,
        /// and the right injector is the second type parameter of the sum.
        ///
        /// The left and right injectors are deliniated semantically by the partial functions 
        /// Func<X1, X2> and Func<Y1, Y2>     for Matching Left, Matching Right.
        ///
        /// Type X1 is the data inhabiting the sum type if the matched injetor is the left injector,
        /// Y1 otherwise.
        ///
        /// X2 and Y2 are both return types
        /// </summary>
        public T2 Match<T2>(Func<T, T2> Some, Func<Unit, T2> None) => val.Match(None, Some);

        /// <summary>
        /// The None value is evaluated eagerly, even when the option is Some.
        /// </summary>
        public T2 Match<T2>(Func<T, T2> Some, T2 None) => val.Match(_ => None, Some);

        /// <summary>
        /// val.Match takes the left (None) handler first, so the arguments are passed in reverse.
        /// </summary>
        public void Match(Action<T> Some, Action None) => val.Match((_) => None(), Some);

        public bool IsSome() => val.Match((_) => false, _ => true);

        public bool ContainsNull() => val.ContainsNull();

        public Option<T2> Map<T2>(Func<T, T2> f) {
            return Match(
                x => Option<T2>.Some(f(x)), Option<T2>.None
            );
        }
        
        public T @return(T ifNone) => Match(t => t, ifNone);

        /// <summary>
        /// The fallback function runs only when the option is None.
        /// </summary>
        public T @return(Func<Unit, T> ifNone) => Match(t => t, ifNone);

        /// <summary>
        /// Static 'constructors'
        /// </summary>
        /// <returns></returns>
        public static Option<T> Some(T t) => new Option<T>(Sum<Unit, T>.Inr(t));

        public static Option<T> None => new Option<T>(Sum<Unit, T>.Inl(Unit.unit));

        /// <summary>
        /// Lift implicitly from TSome to Option<T>, or from Unit to Option<T>.

        /// </summary>
        public static implicit operator Option<T> (T t) => Some(t);

        public static implicit operator Option<T> (Unit a) => None;



        /// <summary>
        /// Swaps the sides, so Some becomes the left injection in the result.
        /// </summary>
        public Sum<T, Unit> ToSum() => Sum<Unit, T>.Communitivity(val);

        public IEnumerable<T> ToEnumerable() {
            return val.ToEnumerableRight();
        }

        public static class Unsafe
        {

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static bool UnsafeIsSome(Option<T> a) {
                // Injection 1 is the right side, which holds Some.
                return Sum<Unit, T>.Unsafe.UnsafeGetInjection(a.val) == 1;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            public static object UnsafeGetObject(Option<T> a) {
                return Sum<Unit, T>.Unsafe.UnsafeGetObject(a.val);
            }
        }
    }

    /// <summary>
    /// A collection of extension methods for working with the Option type.
    /// </summary>
    public static class OptionUtil
    {
        public static IEnumerable<T2> FilterMap<T1, T2>(
            this IEnumerable<T1> L,
            Func<T1, Option<T2>> f
        ) {
            // The default(T2) fallback is never reached, because Where has already dropped every
            // None.
            return L.Select(f).Where(v => v.IsSome()).Select(o => o.@return(_ => default(T2)));
        }

        public static Option<T1> FromNullable<T1>(T1 o) where T1 : class {
            if (o != null)
                return Option<T1>.Some(o);
            return Option<T1>.None;
        }

        /// <summary>
        /// LINQ like patterns
        /// </summary>
        /// <param name="xs"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static Option<T> FirstOrNone<T>(this IEnumerable<T> L) {
            // A non-empty sequence gives its first item through the implicit T to Option
            // conversion, so a null first item becomes Some(null).
            return L.ToSum().Match(
                v => v.Item1,
                _ => Option<T>.None
            );
        }

        public static Option<T> FirstOrNone<T>(this IEnumerable<T> L, Func<T, bool> Match) {
            return L.Where(Match).ToSum().Match(
                v => v.Item1,
                _ => Option<T>.None
            );
        }

        public static T FirstOr<T>(this IEnumerable<T> L, T @else) {
            return L.ToSum().Match(
                v => v.Item1,
                _ => @else
            );
        }

        /// <summary>
        /// Dictionary helpers
        /// </summary>
        public static Option<TV> FindOrNot<TK, TV>(this Dictionary<TK, TV> dict, TK key) {
            // A missing key gives None, but a present key holding null gives Some(null).
            if (!dict.ContainsKey(key))
                return Option<TV>.None;
            return Option<TV>.Some(dict[key]);
        }

        public static T KFind<TK, TV, T>(
            this Dictionary<TK, TV> dict, 
            TK key,
            Func<TV, T> f,
            Func<Unit, T> k
        ) {
            return dict.FindOrNot(key).Match(f, k);
        }

        public static void KFind<TK, TV> (
            this Dictionary<TK, TV> dict,
            TK key,
            Action<TV> f,
            Action k
        ) {
            // Adapts the Action handlers to the Func overload by returning Unit.
            dict.KFind(key, 
                x => {
                    f(x);
                    return Unit.unit;
                },
                _ => { 
                    k();
                    return Unit.unit;
                }
            );
        }


        public static Unit None => Unit.unit;
    }

    // A lighter weight, equally as unsafe version of Option,
    // but optimized for speed rather than safety. 

    public struct QuickOption<T> {
        /// <summary>
        /// default(QuickOption&lt;T&gt;) has isSome false, so it acts as None.
        /// </summary>
        private bool isSome;
        private T val;

        public QuickOption(T val) {
            this.isSome = true;
            this.val = val;
        }

        /// <summary>
        /// Get the enclosed value by reference.
        /// </summary>
        /// <param name="outValue"></param>
        /// <returns></returns>
        public bool TryGetValue(out T outValue) {
            // outValue is always written, and is default(T) when there is no value.
            outValue = val;
            return isSome;
        }
    }

}
